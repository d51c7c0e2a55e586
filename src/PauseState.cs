/*
 * Pauses play. Entry shows the pause UI, puts the player in pause mode, gives focus to a Button in
 * the pause UI and sets the time scale to 0. Exit reverses each of these steps. Releasing the
 * pause action returns to a new InGameState.
 */
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;

public class PauseState : State
{
	public PlayerActions playerActions;

	private float timeScaleBeforePausing;

	public PauseState()
	{
		playerActions = new PlayerActions();
	}

	public override void OnStateEnter()
	{
		Singleton<UIManager>.Instance.ShowPauseUI();
		Singleton<GameBoard>.Instance.player.EnterPauseMode();
		// Assumes the pause UI contains at least one Button; the first one found gets focus.
		EventSystem.current.SetSelectedGameObject(Singleton<UIManager>.Instance.pauseUI.GetComponentInChildren<UnityEngine.UI.Button>().gameObject);
		// Saved so that resuming restores the previous scale rather than forcing 1.
		timeScaleBeforePausing = Time.timeScale;
		Time.timeScale = 0f;
		base.OnStateEnter();
	}

	public override void OnStateExit()
	{
		Singleton<UIManager>.Instance.HidePauseUI();
		Singleton<GameBoard>.Instance.player.ExitPauseMode();
		Time.timeScale = timeScaleBeforePausing;
		// Clears the UI selection so the pause button does not keep focus after resuming.
		EventSystem.current.SetSelectedGameObject(null);
		base.OnStateExit();
	}

	public override void Tick()
	{
		if (playerActions.PauseUnpauseGame.WasReleased)
		{
			GameStateManager.Instance.SetState(new InGameState());
		}
	}
}
