/*
 * Prepares the in-game view for the opening cutscene with background music stopped. On exit the
 * music source resumes and the in-game track is requested.
 */
using UnityEngine;

public class StartNewGameState : State
{
	public override void OnStateEnter()
	{
		AdvancedSoundManager.Instance.backgroundMusicSource.Stop();
		// Same view reset as LevelLoadingState, but the board is not set up here.
		Singleton<UIManager>.Instance.rawImageOfGame.transform.localPosition = Vector3.zero;
		Singleton<UIManager>.Instance.gameLogo.SetActive(false);
		Singleton<UIManager>.Instance.ShowInGameUI();
		Singleton<UIManager>.Instance.SetupGameForOpeningCutscene();
		base.OnStateEnter();
	}

	public override void OnStateExit()
	{
		AdvancedSoundManager.Instance.backgroundMusicSource.Play();
		AdvancedSoundManager.Instance.PlayBackgroundMusic("InGameTrack", false);
		base.OnStateExit();
	}

	public override void Tick()
	{
	}
}
