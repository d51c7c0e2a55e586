/*
 * Drives the game through the host with typed commands ("click", "key", "pad", "slide", "wait")
 * and checks the text screen from Shown, the positions that At finds on it, and state in
 * PlayerPrefs and the game's singletons. Every test but the first starts from Boot, either
 * directly or through NewGame or Continue. Boot can write a saved run into PlayerPrefs, and it
 * does so before GameHost.Boot reads the same Prefs file. The "wait" steps give the splash, the
 * cutscene and scene loads time to finish before the checks run. Tests that boot twice check what
 * the prefs file kept between starts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The start, menus, tutorial, hub, pause, game over, leaderboards, options, credits and the HUD's
/// counters, played through the host with typed commands, each from its own settings file.
/// </summary>
public class StartTests : HostTest
{
	/// <summary>Boots from the splash screen to the main menu, with a saved run if one is given.</summary>
	void Boot(Action<SaveData> save = null)
	{
		if (save != null)
		{
			// The file path is set before the save is written, so that GameHost.Boot reads the
			// same file.
			PlayerPrefs.FilePath = Prefs;
			// The run is saved in the hub so that Continue loads there, and the callback then
			// fills in the mode, ranks and counters.
			SaveData data = new SaveData { currentArea = Areas.Hub };
			save(data);
			PlayerPrefs.SetString("Save", JsonUtility.ToJson(data));
		}
		GameHost.Boot(Prefs);
		// The splash screen is shown right after boot, and five seconds takes the game past it to
		// the main menu.
		Do("wait 5");
	}

	void NewGame(int mode)
	{
		Boot();
		// The first Space brings up the skip prompt and the second skips the cutscene, so the
		// tutorial is loaded after the wait.
		Do("click ShowModeSelectUI", "click PlayGame(" + mode + ")", "key Space", "key Space", "wait 2");
	}

	void Continue(Action<SaveData> save)
	{
		Boot(save);
		// With a save present, Play first asks whether to continue, and Yes loads the hub in the
		// saved mode.
		Do("click ShowModeSelectUI", "click OnYesSelected", "wait 1");
	}

	[Fact]
	public void StartShowsTheSplashThenTheMenuWithMusicSavedOptionsAndTheCardWandering()
	{
		PlayerPrefs.FilePath = Prefs;
		// Writing 0 to this pref before boot lets the test check that saved options are applied at
		// start.
		PlayerPrefs.SetInt("Fullscreen", 0);
		GameHost.Boot(Prefs);
		Assert.Contains("StudioLogo: studio logo", Shown());
		Do("wait 5");
		string menu = Shown();
		Assert.DoesNotContain("StudioLogo", menu);
		Assert.Contains("[ShowModeSelectUI] Play", menu);
		Assert.Contains("[ShowAreYouSurePanel] Quit", menu);
		Assert.False(UnityEngine.Screen.fullScreen);
		Assert.Equal("MenuTrack", AdvancedSoundManager.Instance.backgroundMusicSource.clip.name);
		Assert.True(AdvancedSoundManager.Instance.backgroundMusicSource.isPlaying);
		// Takes the card's position four times, one second apart, adds the menu's own snapshot,
		// and removes duplicates. (-1, -1) is what At gives here for a character that is not on
		// screen.
		var places = Enumerable.Range(0, 4).Select(i => { Do("wait 1"); return At(Shown(), '@'); }).Append(At(menu, '@')).Distinct().ToList();
		Assert.DoesNotContain((-1, -1), places);
		// More than one distinct position means the card moved on its own.
		Assert.True(places.Count > 1);
	}

	[Theory]
	[InlineData(2, null)]
	[InlineData(0, "Timer starts after Tutorial")]
	[InlineData(1, "Deaths: 0")]
	public void NewGamePlaysTheSkippableCutsceneThenTheTutorialWithTheModesHud(int mode, string hud)
	{
		Boot();
		Do("click ShowModeSelectUI", "click PlayGame(" + mode + ")", "wait 1");
		Assert.DoesNotContain("[ShowModeSelectUI]", Shown());
		Do("key Space");
		Assert.Contains("Press any key again to skip", Shown());
		Do("key Space", "wait 2");
		string tutorial = Shown();
		Assert.Contains("Use WASD or the arrow keys to move your card", tutorial);
		Assert.Contains("Goal: TWO of SPADES", tutorial);
		// Mode 2 (Chill) shows no counter, and the other two modes show either the timer hint or
		// the death count.
		Assert.Equal(hud != null, tutorial.Contains("Timer starts") || tutorial.Contains("Deaths:"));
		if (hud != null) Assert.Contains(hud, tutorial);
		Assert.Equal("InGameTrack", AdvancedSoundManager.Instance.backgroundMusicSource.clip.name);
	}

	[Fact]
	public void ContinueAskedOnPlayNoOpensModeSelectYesLoadsTheHubInTheSavedMode()
	{
		// 600 saved seconds is shown as 00:10:00. Only "00:10:0" is checked, so the last digit may
		// tick during the wait.
		Boot(save => { save.currentGameMode = GameMode.Speedrun; save.currentClubRank = RANK.SIX; save.isClubAbilityUnlocked = true; save.totalPlayTimeForCurrentRunInSeconds = 600; });
		Do("click ShowModeSelectUI");
		Assert.Contains("Continue your saved run?", Shown());
		// Declining to continue opens mode select with Chill marked by "> ".
		Do("click OnNoSelected");
		Assert.Contains("> [PlayGame(2)] Chill", Shown());
		Do("click GoBack", "click ShowModeSelectUI", "click OnYesSelected", "wait 1");
		string hub = Shown();
		Assert.Contains("Time Spent: 00:10:0", hub);
		Assert.Contains("ClubsCard: SIX of CLUBS", hub);
		Assert.Equal((1, 4), At(hub, 'D'));
		Assert.Equal((1, 6), At(hub, 'p'));
	}

	[Fact]
	public void MatchingTheGoalOpensTheStairsToTheNextLevelAndALevelCanBeSkipped()
	{
		NewGame(2);
		// The tutorial card starts at (4, 4).
		Assert.Equal((4, 4), At(Shown(), '@'));
		// The camera fits the two rows used: a width of 6 + 1.
		Assert.Equal((7f + 4f) * Screen.height / Screen.width * 0.5f, UIManager.Instance.gameVirtualCamera.m_Lens.OrthographicSize);
		Do("key D");
		Assert.Contains("Card: TWO of SPADES, face down", Shown());
		Do("key D", "key D");
		// Three steps right leave the stairs shown as 'e'. The fourth step makes the card match
		// the goal and turns them to 'E'.
		Assert.Equal((3, 8), At(Shown(), 'e'));
		Do("key D");
		Assert.Equal((3, 8), At(Shown(), 'E'));
		// Stepping up onto the open stairs loads the next tutorial level.
		Do("key W", "wait 1");
		string next = Shown();
		Assert.Contains("Land on a card face up", next);
		Assert.Contains("Goal: THREE of SPADES", next);
		Assert.Equal((3, 5), At(next, '+'));
		// Skipping from this tutorial level leads to the hub, where the clubs card is still TWO of
		// no suit.
		Do("key Escape", "click SkipToNextLevel", "wait 1");
		Assert.Contains("ClubsCard: TWO of no suit", Shown());
		Assert.Equal(Areas.Hub, GameStats.Instance.currentArea);
	}

	[Fact]
	public void TutorialHintsNameTheControlsOfTheDeviceInUse()
	{
		NewGame(2);
		Assert.Contains("Use WASD or the arrow keys to move", Shown());
		Assert.Contains("you can also use a controller", Shown());
		// A pad button switches the hints to controller wording, and the Q key at the next step
		// switches them back.
		Do("pad Action3");
		Assert.Contains("Use the left stick to move", Shown());
		Do("key Q");
		Assert.Contains("Use WASD or the arrow keys to move", Shown());

		// An ability's hint leaves a blank for the controller's button prompt.
		Continue(save => save.currentGameMode = GameMode.Casual);
		// Walks from the hub into the clubs area. The final DPadUp makes the controller the device
		// in use, so the ability hint shows its button prompt.
		Do("key W", "key A", "key A", "key A", "key A", "key W", "key W", "wait 2", "pad DPadUp");
		Assert.Contains("Press                 to turn your card", Shown());
		Assert.Contains("XButtonPrompt: XButton", Shown());

		// Skipped on to the club boss (by way of Club2's X and Club3 with no hint), only its B is shown.
		for (int level = 1; level <= 4; level++)
			Do("pad Start", "click SkipToNextLevel", "wait 1");
		// After four skips only the boss's B prompt remains, and the X prompt is gone.
		Assert.Contains("BButtonPrompt: BButton", Shown());
		Assert.DoesNotContain("XButtonPrompt", Shown());
	}

	[Fact]
	public void HubShowsAreaTextsAndCardsAndEntersAnUnlockedArea()
	{
		Continue(save => { save.currentGameMode = GameMode.Casual; save.currentClubRank = RANK.SIX; save.isClubAbilityUnlocked = true; });
		string hub = Shown();
		Assert.Contains("ClubsCard: SIX of CLUBS", hub);
		Assert.Contains("DiamondsCard: TWO of no suit", hub);
		Do("key W", "key A", "key A", "key A", "key A", "key W");
		Assert.Contains("Your current card in this area is a Six of clubs", Shown());
		Do("key S", "key D", "key D", "key D", "key D", "key W");
		// This entrance refuses a SIX of CLUBS run because it needs a six of diamonds.
		Assert.Contains("This area is Locked\n  You need at least a six of diamonds", Shown());
		Do("key W");
		// Pressing W at the locked entrance leaves the card at (2, 6).
		Assert.Equal((2, 6), At(Shown(), '@'));
		Do("key S", "key A", "key A", "key W");
		Assert.Contains("Your current card in this area is a Two of no suit", Shown());
		Do("key W", "wait 1");
		// Entering the unlocked area loads it, so the hub's suit cards leave the screen.
		Assert.Equal(Areas.Diamond, GameStats.Instance.currentArea);
		Assert.DoesNotContain("ClubsCard", Shown());
	}

	[Fact]
	public void PauseResumesSkipsTheTutorialAndSavesBackToTheMenu()
	{
		NewGame(2);
		Do("key Escape");
		string paused = Shown();
		Assert.Contains("Paused", paused);
		Assert.Contains("[OnQuitButtonPressed] Skip Tutorial", paused);
		// Pausing stops time with a time scale of 0, and resuming sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Do("click ResumeGame");
		Assert.DoesNotContain("Paused", Shown());
		Assert.Equal(1f, Time.timeScale);
		// In the tutorial the quit button reads Skip Tutorial and leads to the hub. In the hub the
		// same button reads End Run.
		Do("key Escape", "click OnQuitButtonPressed", "wait 1");
		Assert.Contains("ClubsCard", Shown());
		Do("key Escape");
		Assert.Contains("[OnQuitButtonPressed] End Run", Shown());
		Do("click OnSaveAndReturnToMenu", "wait 1");
		Assert.Contains("[ShowModeSelectUI] Play", Shown());
		// Save and return writes the run with the hub as its current area.
		Assert.Equal(Areas.Hub, JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("Save")).currentArea);
	}

	[Fact]
	public void EndingARunShowsTheResultAndAQualifyingNameGoesOnTheLeaderboard()
	{
		Continue(save => { save.currentGameMode = GameMode.FewestDeaths; save.currentClubRank = RANK.ACE; save.isClubAbilityUnlocked = true; save.totalNumberOfDeathsForCurrentRun = 3; });
		Do("key Escape", "click OnQuitButtonPressed");
		string over = Shown();
		Assert.Contains("Game Over", over);
		// The completion percent has one or two digits from 1 to 99, followed by the three saved
		// deaths.
		Assert.Matches("Game Completion % [1-9][0-9]?\n  Death Count: 3", over);
		Do("click BackToMenu");
		Assert.Contains("New high score! Enter your name", Shown());
		Do("click OnLetterSelected(\"A\")", "click OnLetterSelected(\"L\")", "click OnNameEntered", "wait 1");
		Assert.Contains("[ShowModeSelectUI] Play", Shown());
		// The selected letters A and L are stored as "Al" on the FewestDeaths board. Ending the
		// run deletes the save.
		Assert.Contains("\"Al\"", PlayerPrefs.GetString("FewestDeathsHighScores"));
		Assert.False(PlayerPrefs.HasKey("Save"));
	}

	[Fact]
	public void LeaderboardsListRankedScoresPerTitleOrNoScores()
	{
		Boot();
		Do("click ShowLeaderboardUI");
		Assert.Contains("No scores found", Shown());
		// The second argument is shown as progress and time: {50, 600} appears as 50% and
		// 00:10:00, and Bob's {100, 3600} appears as 100% and 01:00:00.
		LeaderboardsManager.UpdateSpeedrunScore(1000, new[] { 50, 600 }, "Ann");
		LeaderboardsManager.UpdateSpeedrunScore(2000, new[] { 100, 3600 }, "Bob");
		// Going back and reopening rebuilds the list, so the two new scores appear.
		Do("click GoBack", "click ShowLeaderboardUI");
		string board = Shown();
		Assert.Contains("Rank  Name  Progress  Time", board);
		Assert.DoesNotContain("No scores found", board);
		Assert.True(board.IndexOf("1  Bob  100%  01:00:00") >= 0 && board.IndexOf("1  Bob") < board.IndexOf("2  Ann  50%  00:10:00"));
		// The other title has a Deaths column, and nothing has been recorded for it yet.
		Do("click SetTitleToHell");
		Assert.Contains("Rank  Name  Progress  Deaths", Shown());
		Assert.Contains("No scores found", Shown());
	}

	[Fact]
	public void OptionsAreAppliedAndKeptAcrossStarts()
	{
		Boot();
		Do("click ShowOptionsUI", "click ToggleFullscreen", "click ToggleSlowMoMode", "slide MusicSlider 0.5", "slide SFXSlider 0");
		string options = Shown();
		Assert.Contains("[ToggleFullscreen] Fullscreen Disabled", options);
		Assert.Contains("[ToggleSlowMoMode] Slow Mo Mode Enabled", options);
		// A second boot from the same prefs file shows which options were kept.
		GameHost.Boot(Prefs);
		Do("wait 5", "click ShowOptionsUI");
		options = Shown();
		Assert.Contains("Fullscreen Disabled", options);
		Assert.Contains("Slow Mo Mode Enabled", options);
		Assert.Contains("<MusicSlider> 0.5", options);
		Assert.Contains("<SFXSlider> 0 ", options);
		Assert.False(UnityEngine.Screen.fullScreen);
		AdvancedSoundManager.Instance.backgroundMusicSource.outputAudioMixerGroup.audioMixer.GetFloat("musicVol", out float music);
		// A slider value of 0.5 becomes 20·log10(0.5) ≈ -6.021 dB on the mixer, compared to three
		// decimals.
		Assert.Equal(20f * Mathf.Log10(0.5f), music, 3);
		Do("click SaveOptions", "click ShowModeSelectUI", "click PlayGame(2)", "key Space", "key Space", "wait 2");
		// Slow Mo Mode runs play at half speed.
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void CreditsOpenTheirLinksAndQuitAsksFirst()
	{
		Boot();
		StringWriter log = new StringWriter();
		// OpenURL output goes to the console, so it is captured here to check the two links.
		Console.SetOut(log);
		Do("click ShowCreditsUI", "click OpenDiscordLink", "click OpenTwitterLink", "click Back");
		Assert.Contains("OpenURL: https://chat.example/invite", log.ToString());
		Assert.Contains("OpenURL: https://social.example/studio", log.ToString());
		Do("key Escape");
		Assert.Contains("Are you sure you want to quit?", Shown());
		// Arrow and Return close the quit panel without requesting a quit. Only Yes on the panel
		// sets QuitRequested.
		Do("key RightArrow", "key Return");
		Assert.DoesNotContain("Are you sure", Shown());
		Assert.False(Application.QuitRequested);
		Do("click ShowAreYouSurePanel", "click OnYesSelected");
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void SpeedrunTimerAndDeathCounterStopAtTheirCaps()
	{
		// 71998.5 s is 19:59:58.5. Three more seconds would pass 72000 s, so the timer stops at
		// 20:00:00.
		Continue(save => { save.currentGameMode = GameMode.Speedrun; save.totalPlayTimeForCurrentRunInSeconds = 71998.5; });
		Assert.Contains("Time Spent: 19:59:5", Shown());
		Do("wait 3");
		Assert.Contains("Max Play Time Reached: 20:00:00", Shown());
		// A saved count of 72005 is over the cap, so 72000 is shown.
		Continue(save => { save.currentGameMode = GameMode.FewestDeaths; save.totalNumberOfDeathsForCurrentRun = 72005; });
		Assert.Contains("Max Deaths Reached: 72000", Shown());
	}
}
