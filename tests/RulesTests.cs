/*
 * Each fact drives the game's rule classes straight from code, with no host and no printed screen.
 * StartRun clears the engine's static state, empties one shared prefs file in the temp folder and
 * begins a run in the given mode. The goal-card fact needs only the reset. FinishArea records a
 * rank for an area's hub card. The facts then read back unlocks, progress, leaderboard scores and
 * places, resume levels and the saved run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules play rests on, through the game's own classes: progress, unlocks, scores,
/// leaderboards, the goal card's rank and the saved run.
/// </summary>
public class RulesTests
{
	/// <summary>
	/// Order matters here. The old file is deleted before FilePath is set, and setting FilePath
	/// drops PlayerPrefs' cached store. So StartNewGame sees no data left by an earlier fact.
	/// File.Delete does not throw when the file is missing.
	/// </summary>
	private static void StartRun(GameMode mode)
	{
		Engine.Reset();
		string path = Path.Combine(Path.GetTempPath(), "rules-tests.prefs");
		File.Delete(path);
		PlayerPrefs.FilePath = path;
		SaveManager.Instance.StartNewGame(mode);
		GameStats.Instance.CurrentGameMode = mode;
	}

	/// <summary>
	/// The area is chosen first, so the rank that follows is stored for that area. The facts treat
	/// this as having played the area up to that rank.
	/// </summary>
	private static void FinishArea(Areas area, RANK rank)
	{
		GameStats.Instance.ChangeCurrentSuitArea(area);
		GameStats.Instance.UpdateHubCardRank(rank);
	}

	/// <summary>
	/// Rule traced here: each suit opens once the suit before it reaches SIX, and the boss opens
	/// only after all four aces.
	/// </summary>
	[Fact]
	public void AreasUnlockInTurnAndProgressReaches100OnlyWithEveryAceAndTheFinalBoss()
	{
		StartRun(GameMode.Casual);
		GameStats stats = GameStats.Instance;
		// Goes from an area-entry tile effect to its area, then asks whether that area is open.
		Func<TileEffect, bool> unlocked = effect => stats.IsAreaUnlocked(stats.ConvertTileEffectToArea(effect));
		Assert.True(unlocked(TileEffect.ClubAreaEnter));
		Assert.False(unlocked(TileEffect.DiamondAreaEnter));
		Assert.Equal(0, stats.GetCurrentGameProgressCompleted());

		// FIVE in clubs leaves diamonds shut and SIX opens them; spades and hearts then open the
		// same way.
		FinishArea(Areas.Club, RANK.FIVE);
		Assert.False(unlocked(TileEffect.DiamondAreaEnter));
		FinishArea(Areas.Club, RANK.SIX);
		Assert.True(unlocked(TileEffect.DiamondAreaEnter));
		Assert.False(unlocked(TileEffect.SpadeAreaEnter));
		FinishArea(Areas.Diamond, RANK.SIX);
		Assert.True(unlocked(TileEffect.SpadeAreaEnter));
		Assert.False(unlocked(TileEffect.HeartAreaEnter));
		FinishArea(Areas.Spade, RANK.SIX);
		Assert.True(unlocked(TileEffect.HeartAreaEnter));
		// The current rank is also given as text, in the form "Six of spades".
		Assert.Equal("Six of spades", stats.CurrentSpadeRankString);

		// Aces in three suits mark those areas complete but keep the boss shut; only the heart ace
		// opens it.
		FinishArea(Areas.Club, RANK.ACE);
		FinishArea(Areas.Diamond, RANK.ACE);
		FinishArea(Areas.Spade, RANK.ACE);
		Assert.True(stats.IsAreaComplete(Areas.Club));
		Assert.False(stats.IsAreaComplete(Areas.Heart));
		Assert.False(unlocked(TileEffect.BossAreaEnter));
		FinishArea(Areas.Heart, RANK.ACE);
		Assert.True(unlocked(TileEffect.BossAreaEnter));
		Assert.False(stats.IsAreaComplete(Areas.Boss));
		// With every ace held but the boss not beaten, progress lies strictly between 0 and 100.
		Assert.InRange(stats.GetCurrentGameProgressCompleted(), 1, 99);

		stats.DidDefeatFinalBoss = true;
		Assert.True(stats.IsAreaComplete(Areas.Boss));
		Assert.Equal(100, stats.GetCurrentGameProgressCompleted());
	}

	/// <summary>
	/// Cases traced here: speedrun score falls as time grows until 72000 seconds, and deaths score
	/// falls as deaths grow until 72000 deaths; any rise in rank outweighs both.
	/// </summary>
	[Fact]
	public void ScoresRankProgressFirstThenLessTimeOrFewerDeathsWithinTheCaps()
	{
		StartRun(GameMode.Speedrun);
		GameStats stats = GameStats.Instance;
		stats.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.FromHours(1);
		int oneHourNoProgress = stats.CalculateSpeedrunLeaderboardScore();
		stats.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.FromHours(2);
		Assert.True(stats.CalculateSpeedrunLeaderboardScore() < oneHourNoProgress);
		// 72000 seconds is twenty hours; at 90000 seconds the score does not change, so time past
		// 72000 costs nothing more.
		stats.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.FromSeconds(72000);
		int atCap = stats.CalculateSpeedrunLeaderboardScore();
		stats.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.FromSeconds(90000);
		Assert.Equal(atCap, stats.CalculateSpeedrunLeaderboardScore());
		// The clock is still at 90000 seconds here, yet THREE in clubs outscores one hour with no
		// progress.
		FinishArea(Areas.Club, RANK.THREE);
		Assert.True(stats.CalculateSpeedrunLeaderboardScore() > oneHourNoProgress);

		stats.TotalNumberOfDeathsForCurrentRun = 5;
		int fiveDeaths = stats.CalculateFewestDeathsLeaderboardScore();
		stats.TotalNumberOfDeathsForCurrentRun = 6;
		Assert.True(stats.CalculateFewestDeathsLeaderboardScore() < fiveDeaths);
		// 80000 deaths scores the same as 72000, the cap.
		stats.TotalNumberOfDeathsForCurrentRun = 72000;
		int deathCap = stats.CalculateFewestDeathsLeaderboardScore();
		stats.TotalNumberOfDeathsForCurrentRun = 80000;
		Assert.Equal(deathCap, stats.CalculateFewestDeathsLeaderboardScore());
		// FOUR in clubs with 80000 deaths still beats THREE with five deaths.
		FinishArea(Areas.Club, RANK.FOUR);
		Assert.True(stats.CalculateFewestDeathsLeaderboardScore() > fiveDeaths);
	}

	[Fact]
	public void LeaderboardKeepsTheTenBestInOrderAndOnlyABetterRunEarnsASpot()
	{
		StartRun(GameMode.Speedrun);
		LeaderboardsManager manager = PersistentSingleton<LeaderboardsManager>.Instance;
		// The fresh prefs file holds no entries, so even a run with no progress earns a spot.
		Assert.True(manager.DidEarnASpotOnTheLeaderboard());

		// Scores run from 1,000,000 to 12,000,000, and each entry's details are the pair {i, 60 ×
		// i}.
		for (int i = 1; i <= 12; i++)
		{
			LeaderboardsManager.UpdateSpeedrunScore(i * 1000000, new[] { i, 60 * i }, "P" + i);
		}
		// This second 3,000,000 comes after P3 and is left out, so a tie does not push an earlier
		// entry off the board.
		LeaderboardsManager.UpdateSpeedrunScore(3000000, new[] { 3, 1 }, "Tie");
		// A fewest-deaths entry goes to its own list and does not appear among the speedruns.
		LeaderboardsManager.UpdateFewestDeathsScore(500, new[] { 0, 7 }, "D");

		GameObject holder = new GameObject("Leaderboard");
		holder.SetActive(false);
		LeaderboardUI ui = holder.AddComponent<LeaderboardUI>();
		ui.title = LeaderboardTitle.Speedruns;
		List<LeaderboardEntry> speedruns = ui.GetLeaderboardEntries();
		// Twelve entries were added, and only the ten best remain, highest score first.
		Assert.Equal(new[] { "P12", "P11", "P10", "P9", "P8", "P7", "P6", "P5", "P4", "P3" }, speedruns.ConvertAll(e => e.name).ToArray());
		// The details array comes back as it was passed in: {12, 720} for P12.
		Assert.Equal(new[] { 12, 720 }, speedruns[0].details);
		ui.title = LeaderboardTitle.FewestDeaths;
		Assert.Equal("D", Assert.Single(ui.GetLeaderboardEntries()).name);

		// No progress and an hour played scores below the tenth place.
		GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.FromHours(1);
		Assert.False(manager.DidEarnASpotOnTheLeaderboard());
		// An ace in clubs and SIX in diamonds lift the run above P3's 3,000,000.
		FinishArea(Areas.Club, RANK.ACE);
		FinishArea(Areas.Diamond, RANK.SIX);
		Assert.True(manager.DidEarnASpotOnTheLeaderboard());

		// Measured against the fewest-deaths list, which holds one entry, the run earns a spot; in
		// Casual mode the same run earns none.
		GameStats.Instance.CurrentGameMode = GameMode.FewestDeaths;
		Assert.True(manager.DidEarnASpotOnTheLeaderboard());
		GameStats.Instance.CurrentGameMode = GameMode.Casual;
		Assert.False(manager.DidEarnASpotOnTheLeaderboard());
	}

	[Fact]
	public void AnAreaResumesAtTheLevelWhereItsSavedRankStarts()
	{
		StartRun(GameMode.Casual);
		// The board and its tiles are built inactive, and they get their level lists before
		// SetActive(true). This way the lists are in place when the board becomes active.
		GameObject boardObject = new GameObject("GameBoard");
		boardObject.SetActive(false);
		for (int i = 0; i < GameBoard.ROWS * GameBoard.COLUMNS; i++)
		{
			new GameObject("Tile").AddComponent<Tile>().transform.SetParent(boardObject.transform);
		}
		GameBoard board = boardObject.AddComponent<GameBoard>();
		board.tutorialLevels = new List<LevelObject>();
		board.clubLevels = new List<LevelObject>();
		// The first level gives the suit; the others start at TWO, THREE, FIVE and SIX.
		foreach (CardRankDifference difference in new[] { CardRankDifference.NoChange, CardRankDifference.Plus1, CardRankDifference.Plus2, CardRankDifference.Plus1, CardRankDifference.Plus3 })
		{
			LevelObject level = ScriptableObject.CreateInstance<LevelObject>();
			level.cardRankDifference = difference;
			board.clubLevels.Add(level);
		}
		boardObject.SetActive(true);
		GameStats stats = GameStats.Instance;

		// The value returned is one less than the level played next.
		Assert.Equal(-1, stats.GetCurrentStartingLevelForSuit(SUIT.CLUBS, false));
		Assert.Equal(0, stats.GetCurrentStartingLevelForSuit(SUIT.CLUBS, true));
		Assert.Equal(-1, stats.GetCurrentStartingLevelForSuit(SUIT.NONE, false));
		// FIVE saved gives 2, so the next level is index 3, the one that starts at FIVE.
		FinishArea(Areas.Club, RANK.FIVE);
		Assert.Equal(2, stats.GetCurrentStartingLevelForSuit(SUIT.CLUBS, true));
		// NINE, the goal of the last level (SIX plus 3), gives 4, the last index in the list.
		FinishArea(Areas.Club, RANK.NINE);
		Assert.Equal(4, stats.GetCurrentStartingLevelForSuit(SUIT.CLUBS, true));
	}

	[Fact]
	public void GoalCardRankWrapsBelowTwoAndAboveAce()
	{
		// No run is started here, since only the card conversion is under test.
		Engine.Reset();
		GameObject holder = new GameObject("Card");
		holder.SetActive(false);
		Card start = holder.AddComponent<Card>();
		CardDetail goal = new CardDetail();
		start.cardSuit = SUIT.HEARTS;

		// Traced: KING + 1 is ACE, + 2 is TWO, + 3 is THREE, so ACE wraps round to TWO. NoChange
		// keeps hearts.
		start.cardRank = RANK.KING;
		goal.ConvertFrom(CardRankDifference.Plus3, SuitDifference.NoChange, false, start);
		Assert.Equal(RANK.THREE, goal.cardRank);
		Assert.Equal(SUIT.HEARTS, goal.cardSuit);

		start.cardRank = RANK.ACE;
		// ACE + 1 wraps to TWO, and ChangeToClub replaces the suit with clubs.
		goal.ConvertFrom(CardRankDifference.Plus1, SuitDifference.ChangeToClub, true, start);
		Assert.Equal(RANK.TWO, goal.cardRank);
		Assert.Equal(SUIT.CLUBS, goal.cardSuit);

		start.cardRank = RANK.THREE;
		// Going down wraps as well: THREE − 1 is TWO, − 2 is ACE, − 3 is KING.
		goal.ConvertFrom(CardRankDifference.Minus3, SuitDifference.NoChange, false, start);
		Assert.Equal(RANK.KING, goal.cardRank);
	}

	[Fact]
	public void ARunIsSavedAsItChangesAndLoadsBackAfterARestart()
	{
		// No explicit save call follows these changes, so the reload below shows they were already
		// written when they were made.
		StartRun(GameMode.FewestDeaths);
		GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.FromSeconds(95);
		FinishArea(Areas.Club, RANK.SEVEN);
		GameStats.Instance.TotalNumberOfDeathsForCurrentRun++;
		string path = PlayerPrefs.FilePath;

		// A fresh start reads the prefs file again.
		SaveManager.Instance.mySaveData = null;
		GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.Zero;
		PlayerPrefs.FilePath = path;
		SaveManager.Instance.Load();
		Assert.True(SaveManager.Instance.DoesSaveFileExist);
		Assert.Equal(GameMode.FewestDeaths, SaveManager.Instance.mySaveData.currentGameMode);
		Assert.Equal(RANK.SEVEN, GameStats.Instance.CurrentClubRank);
		Assert.Equal(1, GameStats.Instance.TotalNumberOfDeathsForCurrentRun);
		// The 95 seconds come back whole, so play time is saved along with rank and deaths.
		Assert.Equal(95, (int)GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.TotalSeconds);

		// A new run starts from nothing, the clock included.
		SaveManager.Instance.StartNewGame(GameMode.Speedrun);
		Assert.Equal(TimeSpan.Zero, GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds);
		// A new run starts clubs at TWO.
		Assert.Equal(RANK.TWO, GameStats.Instance.CurrentClubRank);
		Assert.Equal(0, GameStats.Instance.TotalNumberOfDeathsForCurrentRun);

		SaveManager.Instance.DeleteSave();
		// Setting FilePath again makes HasKey read the file afresh, so the key is shown gone from
		// disk and not only from memory.
		PlayerPrefs.FilePath = path;
		Assert.False(PlayerPrefs.HasKey(PlayerPrefKeys.PLAYER_SAVE_KEY));
	}
}
