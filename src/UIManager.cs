/*
 * Scene-wide UI controller that connects menu buttons and gameplay events to game-state changes,
 * screen fades and on-screen text. Most navigation actions start a ScreenFadeManager fade and pass
 * a private callback, and that callback then calls GameStateManager.SetState. Any work that must
 * happen before the fade, such as counting a death or saving, is done before the fade starts.
 * Per-frame Update advances the speedrun timer stored in GameStats. Menu panels that open directly
 * select a default button through the shared event system, so they can be used with a controller
 * right away. Input-device changes from PlayerActions update the tutorial text and the
 * suit-selector prompts.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
	/// <summary>
	/// Read by PlayGame. When it is true, PlayGame reloads the current player and level instead of
	/// starting a new game, and then clears the flag so the reload happens only once.
	/// </summary>
	public static bool ShouldAutoReloadLevel { get; set; }

	protected override void Awake()
	{
		base.Awake();
		// The controls object is created here, and its input-type event stays subscribed until
		// OnDisable.
		this.controls = new PlayerActions();
		this.controls.OnLastInputTypeChanged += this.OnInputTypeChanged;
	}

	private void OnDisable()
	{
		this.controls.OnLastInputTypeChanged -= this.OnInputTypeChanged;
	}

	/// <summary>
	/// Stores the newest input device type and redraws any text that shows device-specific prompts.
	/// The GameBoard null checks let this run in menus, where no board or player exists yet.
	/// </summary>
	private void OnInputTypeChanged(BindingSourceType lastType)
	{
		GameStats.Instance.currentControlType = lastType;
		if (this.tutorialTextTyper != null && this.tutorialTextTyper.gameObject.activeSelf)
		{
			this.tutorialTextTyper.ResetText();
		}
		if (Singleton<GameBoard>.Instance != null && Singleton<GameBoard>.Instance.player != null && Singleton<GameBoard>.Instance.player.suitSelector != null)
		{
			Singleton<GameBoard>.Instance.player.suitSelector.RefreshSuitSelectorControls();
		}
	}

	private void Start()
	{
		// A target frame rate of -1 together with a vSync count of 1 makes the frame rate follow
		// the display refresh.
		Application.targetFrameRate = -1;
		QualitySettings.vSyncCount = 1;
		// The save is loaded before the main menu state starts, so menu checks such as
		// DoesSaveFileExist already see it.
		SaveManager.Instance.Load();
		GameStateManager.Instance.SetState(new MainMenuState());
	}

	private void Update()
	{
		// Only speedrun mode is timed. The time is kept in GameStats, so it continues across level
		// loads.
		if (this.inGameUI.activeSelf && GameStats.Instance.CurrentGameMode == GameMode.Speedrun)
		{
			if (GameStats.Instance.currentArea == Areas.Tutorial)
			{
				this.timeSpentText.text = "Timer starts after Tutorial";
				return;
			}
			// The timer stops at MAX_PLAY_TIME, which is 72000 seconds (20 hours). Frame times are
			// added as TimeSpans.
			if (GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.TotalSeconds < MAX_PLAY_TIME)
			{
				GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds += TimeSpan.FromSeconds(Time.deltaTime);
				this.SetTimeSpentText();
			}
		}
	}

	public void SetupBossHealthBar(string textToDisplay)
	{
		this.bossText.text = textToDisplay;
		// The boss bar starts full at 1. DisableBossHealthBar also resets it to 1, so the next
		// boss starts from full.
		this.bossHealthBar.value = 1f;
		this.bossHealthBar.gameObject.SetActive(true);
	}

	public void UpdateBossHealthBar(float newValue)
	{
		this.bossHealthBar.value = newValue;
	}

	public void DisableBossHealthBar()
	{
		this.bossHealthBar.value = 1f;
		this.bossHealthBar.gameObject.SetActive(false);
	}

	public void PlaceUIHighlighter(GameObject ObjToPlaceAt, CardHighlighterState cardHighlighterState = CardHighlighterState.DONT_FORCE)
	{
		this.m_gcUIHighlighter.gameObject.SetActive(true);
		this.m_gcUIHighlighter.OnPlace(ObjToPlaceAt, cardHighlighterState);
	}

	public void HideUIHighlighter()
	{
		this.m_gcUIHighlighter.gameObject.SetActive(false);
	}

	public void SetupTutorialStep(string tutorialText, int tutorialImageIndex)
	{
		// An empty string hides the tutorial text instead of typing anything.
		if (tutorialText == string.Empty)
		{
			this.tutorialTextTyper.tutorialText.gameObject.SetActive(false);
			return;
		}
		this.tutorialTextTyper.TypeOutText(tutorialText, tutorialImageIndex);
	}

	public void SetupGameForOpeningCutscene()
	{
		SceneManager.LoadScene("OpeningCutScene");
	}

	public void SetGameCameraOrthographicSize(float levelWidth)
	{
		// Orthographic size is half the visible height, so visible width equals 2 × size × aspect,
		// which is levelWidth + 4. That gives a 2-unit margin on each side. Example: width 10 at
		// 1920×1080 gives 14 × 1080 / 1920 × 0.5 = 3.9375.
		this.gameVirtualCamera.m_Lens.OrthographicSize = (levelWidth + 4f) * Screen.height / Screen.width * 0.5f;
	}

	/// <summary>
	/// gameModeToSetTo is cast straight to GameMode: 0 is Speedrun, 1 is FewestDeaths, 2 is Casual.
	/// </summary>
	public void PlayGame(int gameModeToSetTo)
	{
		GameStats.Instance.CurrentGameMode = (GameMode)gameModeToSetTo;
		if (!UIManager.ShouldAutoReloadLevel)
		{
			// A new run always begins in the tutorial. The save is reset for the chosen mode
			// before the fade starts.
			GameStats.Instance.currentArea = Areas.Tutorial;
			SaveManager.Instance.StartNewGame(GameStats.Instance.CurrentGameMode);
			ScreenFadeManager.Instance.TriggerFadeIn(this.OnStartNewGame);
			return;
		}
		UIManager.ShouldAutoReloadLevel = false;
		// The reload path skips the fade and goes straight to level loading.
		Singleton<GameBoard>.Instance.player.LoadPlayer();
		this.OnPlayGame();
	}

	public void LoadGame()
	{
		// A continued game always resumes in the hub, using the game mode stored in the save.
		GameStats.Instance.currentArea = Areas.Hub;
		GameStats.Instance.CurrentGameMode = SaveManager.Instance.mySaveData.currentGameMode;
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnPlayGameAndStartMusic);
	}

	private void OnStartNewGame()
	{
		GameStateManager.Instance.SetState(new StartNewGameState());
	}

	private void OnPlayGame()
	{
		GameStateManager.Instance.SetState(new LevelLoadingState());
	}

	private void OnPlayGameAndStartMusic()
	{
		AdvancedSoundManager.Instance.backgroundMusicSource.Play();
		AdvancedSoundManager.Instance.PlayBackgroundMusic("InGameTrack", false);
		this.OnPlayGame();
	}

	public void ResumeGame()
	{
		GameStateManager.Instance.SetState(new InGameState());
	}

	public void RestartLevel(bool shouldCountAsADeath)
	{
		// The death is counted and displayed before the fade, so the count is already updated when
		// the level restarts.
		if (shouldCountAsADeath)
		{
			GameStats.Instance.TotalNumberOfDeathsForCurrentRun++;
			this.SetDeathCountText();
		}
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnRestartLevel);
	}

	private void OnRestartLevel()
	{
		GameStateManager.Instance.SetState(new RestartLevelState());
	}

	public bool IsOnTheMainMenuScreen()
	{
		// Returns true only when none of the four submenus (mode select, leaderboard, options,
		// credits) is open.
		return !this.modeSelectUI.gameObject.activeSelf && !this.leaderboardUI.gameObject.activeSelf && !this.optionsUI.gameObject.activeSelf && !this.creditsUI.gameObject.activeSelf;
	}

	public void ShowAreYouSurePanel()
	{
		this.areYouSurePanel.gameObject.SetActive(true);
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(this.areYouSurePanel.yesButton.gameObject);
		this.areYouSurePanel.yesButton.ForceHighlightSelect();
	}

	public void ShowModeSelectUI()
	{
		// Without a save, the mode picker opens directly. With a save, the continue prompt appears
		// first.
		if (!SaveManager.Instance.DoesSaveFileExist)
		{
			this.DisplayModeSelectUI();
			return;
		}
		this.continueGamePanel.gameObject.SetActive(true);
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(this.continueGamePanel.yesButton.gameObject);
		this.continueGamePanel.yesButton.ForceHighlightSelect();
	}

	public void DisplayModeSelectUI()
	{
		this.modeSelectUI.gameObject.SetActive(true);
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(this.modeSelectUI.chillButtonOnSelect.gameObject);
		this.modeSelectUI.chillButtonOnSelect.ForceHighlightSelect();
	}

	public void ShowOptionsUI()
	{
		this.optionsUI.gameObject.SetActive(true);
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(this.optionsUI.fullScreenButtonOnSelect.gameObject);
		this.optionsUI.fullScreenButtonOnSelect.ForceHighlightSelect();
	}

	public void ShowLeaderboardUI()
	{
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnFadeInLeaderboardUI);
	}

	private void OnFadeInLeaderboardUI()
	{
		this.leaderboardUI.gameObject.SetActive(true);
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(this.leaderboardUI.speedrunButtonOnSelect.gameObject);
		this.leaderboardUI.speedrunButtonOnSelect.ForceHighlightSelect();
	}

	public void ShowCreditsUI()
	{
		this.creditsUI.gameObject.SetActive(true);
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(this.creditsUI.backButtonOnSelected.gameObject);
		this.creditsUI.backButtonOnSelected.ForceHighlightSelect();
	}

	public void BackToMenu()
	{
		// If the run earned a leaderboard spot, the entry panel is created as a child at local
		// zero and no fade starts here. BackToMenuFromLeaderboardEntryPanel fades to the menu
		// without repeating this check.
		if (PersistentSingleton<LeaderboardsManager>.Instance.DidEarnASpotOnTheLeaderboard())
		{
			(UnityEngine.Object.Instantiate(Resources.Load("Prefabs/LeaderboardEntryPanel"), base.transform) as GameObject).transform.localPosition = Vector3.zero;
			return;
		}
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnBackToMenu);
	}

	public void BackToMenuFromLeaderboardEntryPanel()
	{
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnBackToMenu);
	}

	private void OnBackToMenu()
	{
		GameStateManager.Instance.SetState(new BackToMenuState());
	}

	public void OnSaveAndReturnToMenu()
	{
		// The save is written before the fade starts.
		SaveManager.Instance.Save();
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnBackToMenu);
	}

	public void OnQuitButtonPressed()
	{
		// Quitting from the hub ends the run right away, with no fade. From any other area it
		// fades, switches the area to Hub, and restarts there.
		if (GameStats.Instance.currentArea == Areas.Hub)
		{
			this.OnQuitToMenu();
			return;
		}
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnQuitToHub);
	}

	private void OnQuitToMenu()
	{
		GameStateManager.Instance.SetState(new GameOverState());
	}

	private void OnQuitToHub()
	{
		GameStats.Instance.ChangeCurrentSuitArea(Areas.Hub);
		this.OnRestartLevel();
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	public void SkipToNextLevel()
	{
		// Copies the level's end card into the player and records its rank for the hub, then
		// advances as if the level had been finished.
		CardDetail endCardDetail = new CardDetail(Singleton<GameBoard>.Instance.endCard);
		Singleton<GameBoard>.Instance.player.SetupCard(endCardDetail);
		GameStats.Instance.UpdateHubCardRank(endCardDetail.cardRank);
		this.NextLevel();
	}

	public void GoToNextLevelAfterEnteringAnEntranceFromHubLevel(TileType typeEntered)
	{
		// Tile types that are not entrances, including BossAreaEntrance, leave the suit as NONE,
		// and NONE is still passed to IsSuitUnlocked and GetCurrentStartingLevelForSuit.
		SUIT suit = SUIT.NONE;
		if (typeEntered == TileType.ClubAreaEntrance)
		{
			suit = SUIT.CLUBS;
		}
		else if (typeEntered == TileType.DiamondAreaEntrance)
		{
			suit = SUIT.DIAMONDS;
		}
		else if (typeEntered == TileType.SpadeAreaEntrance)
		{
			suit = SUIT.SPADES;
		}
		else if (typeEntered == TileType.HeartAreaEntrance)
		{
			suit = SUIT.HEARTS;
		}
		bool isSuitUnlocked = Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(suit);
		Singleton<GameBoard>.Instance.currentLevel = GameStats.Instance.GetCurrentStartingLevelForSuit(suit, isSuitUnlocked);
		this.NextLevel();
	}

	public void NextLevel()
	{
		// Cancelling first stops repeated calls from queuing extra removals. Arrows are destroyed
		// 0.3 seconds later while the fade runs.
		base.CancelInvoke("TriggerArrowRemoval");
		base.Invoke("TriggerArrowRemoval", 0.3f);
		ScreenFadeManager.Instance.TriggerFadeIn(this.OnNextLevel);
	}

	private void TriggerArrowRemoval()
	{
		// Destroys every Arrow object found in the loaded scenes.
		Arrow[] arrows = UnityEngine.Object.FindObjectsOfType<Arrow>();
		for (int i = arrows.Length - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(arrows[i].gameObject);
		}
	}

	private void OnNextLevel()
	{
		// The board advances to the next level before the loading state begins.
		Singleton<GameBoard>.Instance.StartNextLevel();
		GameStateManager.Instance.SetState(new LevelLoadingState());
	}

	public void SetCurrentLevelText(string text)
	{
		this.currentLevelText.text = text;
	}

	public void SetCurrentCardUI(Player player)
	{
		if (player.cardSuit != SUIT.NONE)
		{
			// Enum names are printed as they are, for example "ACE Of SPADES". A card with suit
			// NONE prints only its rank, such as "ACE".
			this.currentCardText.text = player.cardRank + " Of " + player.cardSuit;
		}
		else
		{
			this.currentCardText.text = player.cardRank.ToString();
		}
		this.currentCardImage.sprite = player.spriteRenderer.sprite;
	}

	public void SetTargetCardText(string text)
	{
		this.targetText.text = text;
	}

	public void SetDeathCountText()
	{
		if (GameStats.Instance.CurrentGameMode == GameMode.FewestDeaths)
		{
			// Deaths are counted only in fewest-deaths mode, and the stored count is clamped to
			// MAX_DEATHS_ALLOWED. Once the cap is reached, the label switches to "Max Deaths
			// Reached".
			if (GameStats.Instance.TotalNumberOfDeathsForCurrentRun > MAX_DEATHS_ALLOWED)
			{
				GameStats.Instance.TotalNumberOfDeathsForCurrentRun = MAX_DEATHS_ALLOWED;
			}
			if (GameStats.Instance.TotalNumberOfDeathsForCurrentRun < MAX_DEATHS_ALLOWED)
			{
				this.deathCountText.text = "Deaths: " + GameStats.Instance.TotalNumberOfDeathsForCurrentRun;
				return;
			}
			this.deathCountText.text = "Max Deaths Reached: " + GameStats.Instance.TotalNumberOfDeathsForCurrentRun;
		}
	}

	public void SetTimeSpentText()
	{
		if (GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.TotalSeconds < MAX_PLAY_TIME)
		{
			// Formats the time as hh:mm:ss. For example, 3725 seconds shows as "01:02:05". The
			// 20-hour cap keeps the Hours value from wrapping at 24.
			this.timeSpentText.text = "Time Spent: " + string.Format("{0:00}:{1:00}:{2:00}", GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Hours, GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Minutes, GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Seconds);
			return;
		}
		this.timeSpentText.text = "Max Play Time Reached: " + string.Format("{0:00}:{1:00}:{2:00}", GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Hours, GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Minutes, GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Seconds);
	}

	public void ShowCurrentCardAndSuitAbilities()
	{
		this.currentCardText.gameObject.SetActive(true);
		this.currentCardImage.gameObject.SetActive(true);
		Singleton<GameBoard>.Instance.player.suitSelector.gameObject.SetActive(true);
	}

	public void HideCurrentCardAndSuitAbilities()
	{
		this.currentCardText.gameObject.SetActive(false);
		this.currentCardImage.gameObject.SetActive(false);
		Singleton<GameBoard>.Instance.player.suitSelector.gameObject.SetActive(false);
	}

	public void OnPlayerLandsOnTileEffectEnterEffect(TileEffect effectLandedOn)
	{
		// Three cases: an area that is locked shows its unlock requirement, a completed area says
		// so, and any other area shows its current rank. A suit that is not unlocked reads "Two of
		// no suit". The Boss entry replaces the whole prefix, and a locked Club entry adds no
		// requirement line.
		if (GameStats.Instance.IsAreaUnlocked(GameStats.Instance.ConvertTileEffectToArea(effectLandedOn)))
		{
			if (!GameStats.Instance.IsAreaComplete(GameStats.Instance.ConvertTileEffectToArea(effectLandedOn)))
			{
				this.hubText.text = "Your current card in this area is a ";
				if (effectLandedOn == TileEffect.HeartAreaEnter)
				{
					if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.HEARTS))
					{
						this.hubText.text += "Two of no suit";
					}
					else
					{
						this.hubText.text += GameStats.Instance.CurrentHeartRankString;
					}
				}
				else if (effectLandedOn == TileEffect.SpadeAreaEnter)
				{
					if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.SPADES))
					{
						this.hubText.text += "Two of no suit";
					}
					else
					{
						this.hubText.text += GameStats.Instance.CurrentSpadeRankString;
					}
				}
				else if (effectLandedOn == TileEffect.DiamondAreaEnter)
				{
					if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.DIAMONDS))
					{
						this.hubText.text += "Two of no suit";
					}
					else
					{
						this.hubText.text += GameStats.Instance.CurrentDiamondRankString;
					}
				}
				else if (effectLandedOn == TileEffect.ClubAreaEnter)
				{
					if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.CLUBS))
					{
						this.hubText.text += "Two of no suit";
					}
					else
					{
						this.hubText.text += GameStats.Instance.CurrentClubRankString;
					}
				}
				else if (effectLandedOn == TileEffect.BossAreaEnter)
				{
					this.hubText.text = "Are you ready for the next challenge?";
				}
			}
			else
			{
				this.hubText.text = "You have already completed this area";
			}
		}
		else
		{
			this.hubText.text = "This area is Locked\n";
			if (effectLandedOn == TileEffect.BossAreaEnter)
			{
				this.hubText.text += "You need an ace in each area";
			}
			else if (effectLandedOn == TileEffect.HeartAreaEnter)
			{
				this.hubText.text += "You need at least a six of spades";
			}
			else if (effectLandedOn == TileEffect.SpadeAreaEnter)
			{
				this.hubText.text += "You need at least a six of diamonds";
			}
			else if (effectLandedOn == TileEffect.DiamondAreaEnter)
			{
				this.hubText.text += "You need at least a six of clubs";
			}
		}
		// The tutorial text is hidden so it cannot overlap the hub message.
		this.tutorialTextTyper.tutorialText.gameObject.SetActive(false);
		this.hubText.gameObject.SetActive(true);
	}

	public void ClearHubText()
	{
		this.hubText.gameObject.SetActive(false);
	}

	public void ShowHubCardsDisplayer()
	{
		this.hubCardsDisplayer.gameObject.SetActive(true);
	}

	public void HideHubCardsDisplayer()
	{
		this.hubCardsDisplayer.gameObject.SetActive(false);
	}

	public void ShowMainMenuUI()
	{
		this.gameLogo.SetActive(true);
		this.mainMenuUI.SetActive(true);
	}

	public void HideMainMenuUI()
	{
		this.mainMenuUI.SetActive(false);
	}

	public void ShowInGameUI()
	{
		// Only the counter for the current mode is shown and refreshed. Casual mode shows neither
		// counter.
		if (GameStats.Instance.CurrentGameMode == GameMode.FewestDeaths)
		{
			this.deathCountText.gameObject.SetActive(true);
			this.timeSpentText.gameObject.SetActive(false);
			this.SetDeathCountText();
		}
		else if (GameStats.Instance.CurrentGameMode == GameMode.Speedrun)
		{
			this.deathCountText.gameObject.SetActive(false);
			this.timeSpentText.gameObject.SetActive(true);
			this.SetTimeSpentText();
		}
		else
		{
			this.deathCountText.gameObject.SetActive(false);
			this.timeSpentText.gameObject.SetActive(false);
		}
		this.inGameUI.SetActive(true);
	}

	public void HideInGameUI()
	{
		this.inGameUI.SetActive(false);
	}

	public void ShowPauseUI()
	{
		if (GameStats.Instance.currentArea == Areas.Hub)
		{
			this.pauseMenuBackButtonText.text = "End Run";
		}
		else if (GameStats.Instance.currentArea == Areas.Tutorial)
		{
			this.pauseMenuBackButtonText.text = "Skip Tutorial";
		}
		else
		{
			this.pauseMenuBackButtonText.text = "Back To Hub";
		}
		this.pauseUI.SetActive(true);
		// Clearing the selection first makes the resume button get a fresh selection, even if it
		// was already selected.
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(null);
		ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(this.resumeButton);
	}

	public void HidePauseUI()
	{
		this.pauseUI.SetActive(false);
	}

	public void ShowGameOverUI()
	{
		this.gameOverUI.gameObject.SetActive(true);
		// The panel is activated before SetupGameOverPanel fills it in.
		this.gameOverUI.SetupGameOverPanel();
	}

	public void HideGameOverUI()
	{
		this.gameOverUI.gameObject.SetActive(false);
	}

	public CinemachineVirtualCamera gameVirtualCamera;

	public CinemachineVirtualCamera cutsceneCamera;

	public Text pauseMenuBackButtonText;

	public GameObject rawImageOfGame;

	public GameObject gameLogo;

	/// <summary>
	/// Placed and shown by PlaceUIHighlighter, and hidden by HideUIHighlighter.
	/// </summary>
	public UIHighlighter m_gcUIHighlighter;

	public Text currentLevelText;

	public HubCardsDisplayer hubCardsDisplayer;

	public Image currentCardImage;

	public Text currentCardText;

	public Text hubText;

	public Text targetText;

	/// <summary>
	/// Also reused by OnPlayerLandsOnTileEffectEnterEffect, which hides its text so the hub message
	/// can show.
	/// </summary>
	public TextTyper tutorialTextTyper;

	public Text deathCountText;

	public Text timeSpentText;

	public GameObject mainMenuUI;

	public AreYouSurePanel areYouSurePanel;

	public ContinueGamePanel continueGamePanel;

	public ModeSelectUI modeSelectUI;

	public OptionsUI optionsUI;

	public LeaderboardUI leaderboardUI;

	public CreditsUI creditsUI;

	public GameObject inGameUI;

	public GameObject pauseUI;

	public GameOverUI gameOverUI;

	public GameObject resumeButton;

	public Text bossText;

	public Slider bossHealthBar;

	public List<Sprite> cardSprites;

	/// <summary>
	/// Created in Awake, and the source of input-type change events.
	/// </summary>
	private PlayerActions controls;

	/// <summary>
	/// Speedrun time cap in seconds, equal to 20 hours.
	/// </summary>
	private const int MAX_PLAY_TIME = 72000;

	/// <summary>
	/// Upper limit for the fewest-deaths counter. Counts above it are clamped down to it.
	/// </summary>
	private const int MAX_DEATHS_ALLOWED = 72000;
}
