/*
 * The active-play state. On each tick, releasing the pause action switches the manager to a new
 * PauseState.
 */
using InControl;

public class InGameState : State
{
	public PlayerActions playerActions;

	public InGameState()
	{
		// Each InGameState instance creates its own PlayerActions.
		playerActions = new PlayerActions();
	}

	public override void OnStateEnter()
	{
		base.OnStateEnter();
	}

	public override void OnStateExit()
	{
		base.OnStateExit();
	}

	public override void Tick()
	{
		if (playerActions.PauseUnpauseGame.WasReleased)
		{
			GameStateManager.Instance.SetState(new PauseState());
		}
	}
}
