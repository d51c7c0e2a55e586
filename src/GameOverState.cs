/*
 * On entry this state deletes the save, freezes time by setting Time.timeScale to 0 and shows the
 * game-over UI. Exit restores the earlier time scale and hides that UI.
 */
using UnityEngine;

public class GameOverState : State
{
	private float currentTimeScale;

	public GameOverState()
	{
	}

	public override void OnStateEnter()
	{
		SaveManager.Instance.DeleteSave();
		// Remembered so exit restores whatever scale was in effect, not necessarily 1.
		currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		Singleton<UIManager>.Instance.ShowGameOverUI();
		base.OnStateEnter();
	}

	public override void OnStateExit()
	{
		Time.timeScale = currentTimeScale;
		Singleton<UIManager>.Instance.HideGameOverUI();
		base.OnStateExit();
	}

	public override void Tick()
	{
	}
}
