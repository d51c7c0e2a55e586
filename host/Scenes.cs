using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Make;

/// <summary>
/// The three scenes, built in code with the objects, components and field values the editor's
/// scenes hold (blank placeholder art and audio).
/// </summary>
static class Scenes
{
	public const string Splash = "SplashScreen", Game = "GameScene", Cutscene = "OpeningCutScene";
	/// <summary>Images `show` prints, by the end of their object's name.</summary>
	public static readonly string[] Pictures = { "Card", "Logo", "Prompt" };
	/// <summary>
	/// The six cutscene cues fall at 1 to 6 s, all before CutsceneTime ends the cutscene at 8 s.
	/// </summary>
	public const float FadeTime = 0.4f, CutsceneTime = 8f;

	public static void Register()
	{
		SceneManager.RegisterScene(Splash, BuildSplash);
		SceneManager.RegisterScene(Game, BuildGame);
		SceneManager.RegisterScene(Cutscene, BuildCutscene);
	}

	static void BuildSplash()
	{
		SplashScreen splash = Add<SplashScreen>("SplashScreen");
		splash.logo = Image("StudioLogo", splash.transform, new Sprite("studio logo"));
	}

	/// <summary>The cutscene clip: its sound cues, then OnAfterCutscene at its end.</summary>
	static void BuildCutscene()
	{
		Add<EventSystem>("EventSystem");
		GameObject root = Go("OpeningCutscene");
		Animator animator = root.AddComponent<Animator>();
		AfterCutscene after = root.AddComponent<AfterCutscene>();
		OpeningCutsceneSFX sfx = root.AddComponent<OpeningCutsceneSFX>();
		after.cutSceneAnimator = animator;
		after.pressAnyKeyToSkipText = Text("PressAnyKeyToSkipText", root.transform, "Press any key again to skip", false).gameObject;
		string[][] cues = { new[] { "TriggerCardFlip", "cardFlipSFX" }, new[] { "TriggerCardLoveReaction", "cardLoveReactSFX" },
			new[] { "TriggerCardPickupRoseReaction", "cardPickupRoseSFX" }, new[] { "TriggerCardConfusedReaction", "cardConfusedReactSFX" },
			new[] { "TriggerCardSurprisedReaction", "cardSurprisedReactSFX" }, new[] { "TriggerStairClimb", "stairClimbSFX" } };
		for (int i = 0; i < cues.Length; i++)
		{
			Set(sfx, cues[i][1], Sound(cues[i][1]));
			// Cue i is placed at 1 + i seconds.
			animator.AddEvent("OpeningCutscene", 1f + i, cues[i][0]);
		}
		animator.AddEvent("OpeningCutscene", CutsceneTime, "OnAfterCutscene");
		animator.Play("OpeningCutscene");
	}

	static List<Sprite> cardSprites;

	static void BuildGame()
	{
		// Rebuilt each time the game scene loads. UIManager and HubCardsDisplayer are given this
		// same list.
		cardSprites = new List<Sprite>();
		// The suit is the outer loop, so the list holds (ACE + 1) sprites per suit, with NONE's
		// sprites last. NONE sprites are named by rank alone, the others "RANK of SUIT".
		for (int suit = 0; suit <= (int)SUIT.NONE; suit++)
			for (int rank = 0; rank <= (int)RANK.ACE; rank++)
				cardSprites.Add(new Sprite((SUIT)suit == SUIT.NONE ? ((RANK)rank).ToString() : (RANK)rank + " of " + (SUIT)suit));

		EventSystem events = Add<EventSystem>("EventSystem");
		events.gameObject.AddComponent<PreventDeselectionGroup>();
		Add<GameStateManager>("GameStateManager");

		ScreenFadeManager fade = Add<ScreenFadeManager>("ScreenFadeManager");
		fade.screenFadeAnimator = fade.gameObject.AddComponent<Animator>();
		fade.screenFadeAnimator.AddEvent("Fade_In", FadeTime, "OnFadeInComplete", true);
		fade.screenFader = Image("Fader", fade.transform);

		AdvancedSoundManager sound = Add<AdvancedSoundManager>("AdvancedSoundManager");
		AudioMixerGroup mixerGroup = new AudioMixerGroup { name = "Master", audioMixer = new AudioMixer { name = "MainMixer" } };
		sound.backgroundMusicSource = Add<AudioSource>("BackgroundMusic", sound.transform);
		sound.uiAndOtherSource = Add<AudioSource>("UIAndOtherSounds", sound.transform);
		// Both sources output to the one "Master" group.
		sound.backgroundMusicSource.outputAudioMixerGroup = sound.uiAndOtherSource.outputAudioMixerGroup = mixerGroup;
		sound.backgroundMusicSource.loop = true;
		sound.backgroundMusic = new List<AudioEvent> { Sound("MenuTrack"), Sound("InGameTrack") };
		sound.uiAndOtherSounds = new List<AudioEvent> { Sound(AdvancedSoundManager.MENU_OPTION_SELECTED), Sound(AdvancedSoundManager.GENERIC_BUTTON_CLICK), Sound(AdvancedSoundManager.BACK_BUTTON_CLICK) };

		// The board and player are built before BuildUI, which gives the suit selector to
		// board.player.
		GameBoard board = BuildBoard();
		board.player = BuildPlayer();
		board.endCard = Add<GoalCard>("GoalCard");
		board.endCard.cardType = CardType.End;
		board.endCard.cardSprites = new List<Sprite>();
		board.endCard.spriteRenderer = board.endCard.gameObject.AddComponent<SpriteRenderer>();

		BuildUI(board, events);
	}

	static string LevelPath(string name) => "Levels/" + name;

	static LevelObject Level(string name) => Resources.LoadAsset<LevelObject>(LevelPath(name));

	/// <summary>Name0, Name1, ... up to the first missing file, then the area's boss level if there is one.</summary>
	static List<LevelObject> Levels(string prefix, string boss = null)
	{
		List<LevelObject> levels = new List<LevelObject>();
		// Loading stops at the first missing number. If Club2 is missing, Club3 and later are
		// never loaded.
		for (LevelObject level; (level = Level(prefix + levels.Count)) != null;) levels.Add(level);
		if (boss != null && Level(boss) != null) levels.Add(Level(boss));
		return levels;
	}

	static GameBoard BuildBoard()
	{
		GameBoard board = Add<GameBoard>("GameBoard");
		board.mainMenuLevel = Level("MainMenu");
		board.hubLevel = Level("Hub");
		board.tutorialLevels = Levels("Tutorial");
		board.clubLevels = Levels("Club", "ClubBossLevel");
		board.diamondLevels = Levels("Diamond", "DiamondBossLevel");
		board.spadeLevels = Levels("Spade", "SpadeBossLevel");
		board.heartLevels = Levels("Heart", "HeartBossLevel");
		board.finalBossLevel = Level("FinalBossLevel");

		// Same order as Prefabs registers the entrances: Club, Diamond, Spade, Heart, Boss.
		List<UnityEngine.Object> entrances = new[] { "Club", "Diamond", "Spade", "Heart", "Boss" }.Select(a => Resources.Load("Prefabs/Entrances/" + a)).ToList();
		// Enum.GetNames gives names in value order, so this list follows EnemyType.
		List<UnityEngine.Object> enemies = Enum.GetNames(typeof(EnemyType)).Select(e => Resources.Load("Prefabs/Enemies/" + e)).ToList();
		// One entry per distinct value, so names sharing a value load once, in ascending value
		// order with NoEffect left out.
		List<UnityEngine.Object> effects = Enum.GetValues(typeof(TileEffect)).Cast<TileEffect>().Distinct().Where(e => e != TileEffect.NoEffect)
			.OrderBy(e => (int)e).Select(e => Resources.Load("Prefabs/Effects/" + e)).ToList();
		for (int row = 0; row < GameBoard.ROWS; row++)
			for (int column = 0; column < GameBoard.COLUMNS; column++)
			{
				// COLUMNS / 2 and ROWS / 2 are integer divisions. With 9 columns, for example, x
				// would run from -4 to 4.
				Tile tile = Add<Tile>("Tile " + row + "," + column, board.transform);
				// Row 0 is the top row and column 0 the left column, one unit apart, centred on the board.
				tile.transform.localPosition = new Vector3(column - GameBoard.COLUMNS / 2, GameBoard.ROWS / 2 - row, 0f);
				tile.tileRenderer = Add<SpriteRenderer>("TileRenderer", tile.transform);
				tile.tileRenderer.sprite = new Sprite("tile");
				Set(tile, "exitStairs", Resources.Load("Prefabs/ExitStairs"));
				// Each tile gets its own copy of the shared prefab lists.
				Set(tile, "areaEntrances", new List<UnityEngine.Object>(entrances));
				Set(tile, "enemyPrefabs", new List<UnityEngine.Object>(enemies));
				Set(tile, "tileEffectPrefabs", new List<UnityEngine.Object>(effects));
				Set(tile, "unlockDoor", Sound("UnlockDoor"));
				Set(tile, "climbStairs", Sound("ClimbStairs"));
				tile.pickupablePrefab = Resources.Load("Prefabs/Pickupable");
			}
		return board;
	}

	static Player BuildPlayer()
	{
		GameObject go = Go("Player");
		go.tag = GameTags.PLAYER_TAG;
		go.layer = PlayerLayer;
		Player player = go.AddComponent<Player>();
		player.cardType = CardType.Player;
		player.cardSprites = new List<Sprite>();
		player.spriteRenderer = go.AddComponent<SpriteRenderer>();
		player.objCollider = Collider(go, 0.8f);
		player.m_gcObjAudioSource = Audio(go);
		player.burst = Add<ParticleSystem>("Burst", go.transform, false);
		player.cardSlide = Sound("CardSlide");
		player.cardFlip = Sound("CardFlip");
		player.cardPickup = Sound("CardPickup");
		player.cardTrailRenderer = Add<CardTrailRenderer>("CardTrailRenderer");
		player.cardTrailRenderer.player = player;
		player.cardTrailRenderer.cardTrailPrefab = Resources.Load("Prefabs/CardTrail");
		// Created inactive.
		Spaderang rang = player.spaderang = Add<Spaderang>("Spaderang", null, false);
		rang.gameObject.tag = GameTags.SPADERANG_TAG;
		rang.spaderangAnimator = rang.gameObject.AddComponent<Animator>();
		rang.spaderangSpriteRenderer = rang.gameObject.AddComponent<SpriteRenderer>();
		rang.spaderangCollider = Collider(rang.gameObject, 0.5f);
		rang.burst = Add<ParticleSystem>("Burst", rang.transform, false);
		rang.burstEffect = Resources.Load("Prefabs/SpaderangBurst");
		return player;
	}

	static void BuildUI(GameBoard board, EventSystem events)
	{
		UIManager ui = Add<UIManager>("Canvas");
		Transform canvas = ui.transform;
		ui.cardSprites = cardSprites;
		ui.gameVirtualCamera = Add<CinemachineVirtualCamera>("GameCamera");
		ui.cutsceneCamera = Add<CinemachineVirtualCamera>("CutsceneCamera", null, false);
		ui.rawImageOfGame = Go("GameView", canvas, true, true);
		ui.gameLogo = Image("GameLogo", canvas, new Sprite("game logo")).gameObject;

		// Main menu
		ui.mainMenuUI = Go("MainMenuUI", canvas, false);
		Transform menu = ui.mainMenuUI.transform;
		OnSelected play = Button(menu, "ShowModeSelectUI", ui, "Play");
		OnSelected leaderboards = Button(menu, "ShowLeaderboardUI", ui, "Leaderboards");
		OnSelected options = Button(menu, "ShowOptionsUI", ui, "Options");
		OnSelected credits = Button(menu, "ShowCreditsUI", ui, "Credits");
		OnSelected quit = Button(menu, "ShowAreYouSurePanel", ui, "Quit");
		Grid(1, play, leaderboards, options, credits, quit);
		// Play is selected when the menu first appears.
		events.firstSelectedGameObject = play.gameObject;

		ModeSelectUI modes = ui.modeSelectUI = Add<ModeSelectUI>("ModeSelectUI", canvas, false);
		// The PlayGame argument differs from the button order: Chill passes 2, Speedrun 0 and
		// Fewest Deaths 1.
		modes.chillButtonOnSelect = Button(modes.transform, "PlayGame(2)", ui, "Chill");
		modes.speedrunButtonOnSelect = Button(modes.transform, "PlayGame(0)", ui, "Speedrun");
		modes.hellButtonOnSelect = Button(modes.transform, "PlayGame(1)", ui, "Fewest Deaths");
		Grid(1, modes.chillButtonOnSelect, modes.speedrunButtonOnSelect, modes.hellButtonOnSelect, Button(modes.transform, "GoBack", modes, "Back"));
		modes.modeDescriptionText = Text("ModeDescription", modes.transform, "", false);
		modes.modeSelectButtonOnSelect = play;

		ContinueGamePanel continuePanel = ui.continueGamePanel = Add<ContinueGamePanel>("ContinueGamePanel", canvas, false);
		Text("Question", continuePanel.transform, "Continue your saved run?");
		continuePanel.yesButton = Button(continuePanel.transform, "OnYesSelected", continuePanel, "Yes");
		Grid(2, continuePanel.yesButton, Button(continuePanel.transform, "OnNoSelected", continuePanel, "No"));
		// The continue panel is given the Chill button as its modeSelectButton.
		continuePanel.modeSelectButton = modes.chillButtonOnSelect;

		AreYouSurePanel sure = ui.areYouSurePanel = Add<AreYouSurePanel>("AreYouSurePanel", canvas, false);
		Text("Question", sure.transform, "Are you sure you want to quit?");
		sure.yesButton = Button(sure.transform, "OnYesSelected", sure, "Yes");
		Grid(2, sure.yesButton, Button(sure.transform, "OnNoSelected", sure, "No"));
		sure.modeSelectButton = quit;

		BuildOptions(ui, options);
		BuildLeaderboards(ui, leaderboards);

		CreditsUI creditsUI = ui.creditsUI = Add<CreditsUI>("CreditsUI", canvas, false);
		Text("CreditsText", creditsUI.transform, "Credits\nDesign, code, art and music by the game's team");
		OnSelected discord = Button(creditsUI.transform, "OpenDiscordLink", creditsUI, "Discord");
		OnSelected twitter = Button(creditsUI.transform, "OpenTwitterLink", creditsUI, "Twitter");
		creditsUI.backButtonOnSelected = Button(creditsUI.transform, "Back", creditsUI, "Back");
		Grid(1, discord, twitter, creditsUI.backButtonOnSelected);
		creditsUI.creditsButtonOnSelected = credits;

		// In-game HUD
		ui.inGameUI = Go("InGameUI", canvas, false);
		Transform hud = ui.inGameUI.transform;
		ui.currentLevelText = Text("CurrentLevelText", hud);
		ui.targetText = Text("TargetText", hud);
		ui.currentCardImage = Image("CurrentCard", hud);
		ui.currentCardText = Text("CurrentCardText", hud);
		ui.hubText = Text("HubText", hud, "", false);
		ui.deathCountText = Text("DeathCountText", hud, "", false);
		ui.timeSpentText = Text("TimeSpentText", hud, "", false);
		TextTyper typer = ui.tutorialTextTyper = Add<TextTyper>("TutorialTextTyper", hud);
		typer.tutorialText = Text("TutorialText", typer.transform);
		typer.buttonPrompts = new[] { "XButton", "BButton", "AButton", "YButton" }
			.Select(b => Image(b + "Prompt", typer.transform, new Sprite(b), false).gameObject).ToList();
		HubCardsDisplayer hubCards = ui.hubCardsDisplayer = Add<HubCardsDisplayer>("HubCardsDisplayer", hud, false);
		hubCards.clubCardImage = Image("ClubsCard", hubCards.transform);
		hubCards.diamondCardImage = Image("DiamondsCard", hubCards.transform);
		hubCards.spadeCardImage = Image("SpadesCard", hubCards.transform);
		hubCards.heartCardImage = Image("HeartsCard", hubCards.transform);
		hubCards.twoOfNothingCard = new Sprite("TWO of no suit");
		hubCards.cardSprites = cardSprites;
		BuildSuitSelector(board.player, hud);

		ui.pauseUI = Go("PauseUI", canvas, false);
		Text("PausedText", ui.pauseUI.transform, "Paused");
		ui.resumeButton = Button(ui.pauseUI.transform, "ResumeGame", ui, "Resume").gameObject;
		// Built without a label so that its Label text can be kept in pauseMenuBackButtonText.
		OnSelected backToHub = Button(ui.pauseUI.transform, "OnQuitButtonPressed", ui);
		ui.pauseMenuBackButtonText = Text("Label", backToHub.transform, "Back To Hub");
		Grid(1, ui.resumeButton.transform, backToHub, Button(ui.pauseUI.transform, "SkipToNextLevel", ui, "Skip Level"),
			Button(ui.pauseUI.transform, "OnSaveAndReturnToMenu", ui, "Save and Return to Menu"));

		GameOverUI gameOver = ui.gameOverUI = Add<GameOverUI>("GameOverUI", canvas, false);
		gameOver.gameCompleteImage = Image("GameCompleteLogo", gameOver.transform, new Sprite("game complete"), false);
		gameOver.gameTitleText = Text("GameTitleText", gameOver.transform, "Congratulations!");
		gameOver.gameOverText = Text("GameOverText", gameOver.transform);
		gameOver.backToMenuOnSelected = Button(gameOver.transform, "BackToMenu", ui, "Back to Menu");

		ui.bossHealthBar = Add<Slider>("BossHealthBar", canvas, false);
		// Not interactable, so `slide` never finds it, but `show` still prints its value.
		ui.bossHealthBar.interactable = false;
		ui.bossText = Text("BossText", ui.bossHealthBar.transform);

		UIHighlighter highlighter = ui.m_gcUIHighlighter = Go("UIHighlighter", canvas, false, true).AddComponent<UIHighlighter>();
		highlighter.highlighterRectTransform = (RectTransform)highlighter.transform;
		Sprite front = new Sprite("highlighter card front"), back = new Sprite("highlighter card back");
		highlighter.highlighterLeftCardSpriteRenderer = Image("HighlighterLeft", highlighter.transform, back);
		highlighter.highlighterRightCardSpriteRenderer = Image("HighlighterRight", highlighter.transform, back);
		Set(highlighter, "cardFrontForUIHighlighter", front);
		Set(highlighter, "cardBackForUIHighlighter", back);
	}

	static void BuildOptions(UIManager ui, OnSelected optionsButton)
	{
		OptionsUI options = ui.optionsUI = Add<OptionsUI>("OptionsUI", ui.transform, false);
		options.optionsButtonOnSelect = optionsButton;
		options.fullScreenButtonOnSelect = Button(options.transform, "ToggleFullscreen", options);
		Set(options, "fullscreenText", Text("Label", options.fullScreenButtonOnSelect.transform, "Fullscreen Enabled"));
		OnSelected slowMo = Button(options.transform, "ToggleSlowMoMode", options);
		Set(options, "slowMoModeText", Text("Label", slowMo.transform, "Slow Mo Mode Disabled"));
		Set(options, "tutorialTipsText", Text("TutorialTipsText", options.transform, "", false));
		SetSliderSpriteBasedOnSliderValue Slider(string name, string method)
		{
			Slider slider = Add<Slider>(name, options.transform);
			// Above 0, as OnMusicSliderChanged asks: a volume of 0 would be negative infinity dB.
			slider.minValue = 0.0001f;
			slider.value = 1f;
			Text("Label", slider.transform, name.Replace("Slider", " Volume"));
			// Wires the slider to the named OptionsUI method.
			Wire(slider.gameObject, method, options);
			SetSliderSpriteBasedOnSliderValue handle = slider.gameObject.AddComponent<SetSliderSpriteBasedOnSliderValue>();
			handle.sliderToCheck = slider;
			handle.sliderHandle = Image("Handle", slider.transform);
			handle.spritesToUse = Enumerable.Range(0, 4).Select(i => new Sprite("volume handle " + i)).ToList();
			return handle;
		}
		options.musicHandleSetter = Slider("MusicSlider", "OnMusicSliderChanged");
		options.musicSlider = options.musicHandleSetter.sliderToCheck;
		options.sfxHandleSetter = Slider("SFXSlider", "OnSFXSliderChanged");
		options.sfxSlider = options.sfxHandleSetter.sliderToCheck;
		Grid(1, options.fullScreenButtonOnSelect, slowMo, options.musicSlider, options.sfxSlider, Button(options.transform, "SaveOptions", options, "Back"));
	}

	static void BuildLeaderboards(UIManager ui, OnSelected leaderboardButton)
	{
		LeaderboardUI board = ui.leaderboardUI = Add<LeaderboardUI>("LeaderboardUI", ui.transform, false);
		Transform t = board.transform;
		board.leaderboardButtonOnSelect = leaderboardButton;
		board.speedrunButtonOnSelect = Button(t, "SetTitleToSpeedRuns", board, "Speedruns");
		board.titleButtons = new List<Button> { board.speedrunButtonOnSelect.GetComponent<Button>(), Button(t, "SetTitleToHell", board, "Fewest Deaths").GetComponent<Button>() };
		Grid(2, board.titleButtons.ToArray());
		// Substring(9) strips "SetModeTo", e.g. "SetModeToGlobal" gives the label "Global".
		board.modeButtons = new[] { "SetModeToGlobal", "SetModeToFriends", "SetModeToPlayer" }.Select(m => Button(t, m, board, m.Substring(9)).GetComponent<Button>()).ToList();
		// A name ending in "Row" makes `show` print all of the object's texts on one line.
		board.speedrunHeaders = Text("SpeedrunHeadersRow", t, "Rank  Name  Progress  Time").gameObject;
		board.fewestDeathsHeaders = Text("FewestDeathsHeadersRow", t, "Rank  Name  Progress  Deaths").gameObject;
		board.noScoresFoundText = Text("NoScoresFoundText", t, "No scores found").gameObject;
		board.lookingForScoresText = Text("LookingForScoresText", t, "Looking for scores...").gameObject;
		board.slots = new List<LeaderboardEntrySlot>();
		for (int i = 1; i <= 10; i++)
		{
			// Entry1Row to Entry10Row: ten slots, each printed by `show` as one line.
			LeaderboardEntrySlot slot = Add<LeaderboardEntrySlot>("Entry" + i + "Row", t);
			slot.rankText = Text("Rank", slot.transform);
			slot.nameText = Text("Name", slot.transform);
			slot.progressText = Text("Progress", slot.transform);
			slot.scoreText = Text("Score", slot.transform);
			board.slots.Add(slot);
		}
		Button back = Button(t, "GoBack", board, "Back").GetComponent<Button>();
		Grid(1, back);
		// The hidden mode buttons sit between the titles and the list; Back is below them.
		Navigation nav = board.modeButtons[0].navigation;
		nav.mode = Navigation.Mode.Explicit;
		nav.selectOnUp = board.titleButtons[0];
		nav.selectOnDown = back;
		board.modeButtons[0].navigation = nav;
	}

	static void BuildSuitSelector(Player player, Transform hud)
	{
		SuitSelector selector = player.suitSelector = Add<SuitSelector>("SuitSelector", hud);
		selector.abilityCards = new List<Image>();
		selector.abilityPrompts = new List<Text>();
		// In SUIT order: spades, hearts, clubs, diamonds.
		foreach (string ability in new[] { "Spaderang", "Carry", "Turn", "Dash" })
		{
			// The "Row" suffix makes `show` print each ability's name and prompt on one line.
			Image card = Image(ability + "AbilityRow", selector.transform, new Sprite(ability));
			Text(ability, card.transform, ability);
			selector.abilityCards.Add(card);
			selector.abilityPrompts.Add(Text("Prompt", card.transform));
		}
	}
}
