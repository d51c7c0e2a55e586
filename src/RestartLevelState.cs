/*
 * Flags the main menu to replay immediately, remembers the board's current level and reloads the
 * game scene. On exit it writes that level back to the board.
 */
using UnityEngine.SceneManagement;

public class RestartLevelState : State
{
	private int lastLevelOn;

	public override void OnStateEnter()
	{
		UIManager.ShouldAutoReloadLevel = true;
		lastLevelOn = Singleton<GameBoard>.Instance.currentLevel;
		SceneManager.LoadSceneAsync("GameScene");
		base.OnStateEnter();
	}

	public override void OnStateExit()
	{
		Singleton<GameBoard>.Instance.currentLevel = lastLevelOn;
		base.OnStateExit();
	}

	public override void Tick()
	{
	}
}
