/// <summary>
/// On entry this state unlocks the game board's exit; ticking and exit do nothing more.
/// </summary>
public class LevelCompleteState : State
{
	public LevelCompleteState()
	{
	}

	public override void OnStateEnter()
	{
		Singleton<GameBoard>.Instance.exit.UnlockExit();
		base.OnStateEnter();
	}

	public override void OnStateExit()
	{
		base.OnStateExit();
	}

	public override void Tick()
	{
	}
}
