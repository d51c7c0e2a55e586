/*
 * Entering this state starts an asynchronous reload of the game scene; exiting and ticking add
 * nothing beyond the base class.
 */
using UnityEngine.SceneManagement;

public class BackToMenuState : State
{
	public override void OnStateEnter()
	{
		SceneManager.LoadSceneAsync("GameScene");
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
