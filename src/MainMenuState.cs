/*
 * Sets up the main menu with the player in AI mode on the menu level, and opens a confirmation
 * panel when pause is pressed on the main screen. When UIManager.ShouldAutoReloadLevel is set, as
 * RestartLevelState does, it skips the player reset, options and menu music, and starts the game
 * right away in the current game mode.
 */
using InControl;
using UnityEngine;

public class MainMenuState : State
{
	private PlayerActions playerActions;

	public MainMenuState()
	{
	}

	public override void OnStateEnter()
	{
		playerActions = new PlayerActions();
		if (!UIManager.ShouldAutoReloadLevel)
		{
			Singleton<GameBoard>.Instance.player.ResetPlayerForMainMenu();
			Singleton<UIManager>.Instance.optionsUI.SetOptions();
			AdvancedSoundManager.Instance.PlayBackgroundMusic("MenuTrack", false);
		}
		// Shifts the game view up by 128 units for the menu layout; LevelLoadingState and
		// StartNewGameState move it back to zero.
		Singleton<UIManager>.Instance.rawImageOfGame.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 128f, 0f);
		Singleton<UIManager>.Instance.ShowMainMenuUI();
		Singleton<GameBoard>.Instance.endCard.gameObject.SetActive(false);
		Singleton<GameBoard>.Instance.player.EnterAIMode();
		Singleton<GameBoard>.Instance.SetupBoard(Singleton<GameBoard>.Instance.mainMenuLevel);
		// base.OnStateEnter runs before the auto-reload call, so menu entry is complete before
		// PlayGame is reached.
		base.OnStateEnter();
		if (UIManager.ShouldAutoReloadLevel)
		{
			Singleton<UIManager>.Instance.PlayGame((int)GameStats.Instance.CurrentGameMode);
		}
	}

	public override void OnStateExit()
	{
		Singleton<UIManager>.Instance.HideMainMenuUI();
		Singleton<GameBoard>.Instance.player.ExitAIMode();
		base.OnStateExit();
	}

	public override void Tick()
	{
		// Checking the flag here keeps the confirmation panel from opening during an automatic
		// reload.
		if (!UIManager.ShouldAutoReloadLevel && Singleton<UIManager>.Instance.IsOnTheMainMenuScreen() && playerActions.PauseUnpauseGame.WasPressed)
		{
			Singleton<UIManager>.Instance.ShowAreYouSurePanel();
		}
	}
}
