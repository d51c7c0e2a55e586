using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The suit areas' cards, tiles, abilities, hazards and bosses and an area resumed at its saved rank,
/// played through the host with typed commands from a saved run continued into the hub.
/// </summary>
public class SuitAreaTests : HostTest
{
	readonly StringWriter log = new StringWriter();

	const int Club = 0, Diamond = 1, Spade = 2, Heart = 3, Boss = 4;
	/// <summary>Hub keys from the start tile to each area's entrance, in the order above.</summary>
	static readonly string[] HubPaths = { "W A A A A W W", "W A A W W", "W W W", "W D D W W", "W D D D D W W" };
	/// <summary>The saved rank each area's levels start at: the suit level, then TWO, FIVE, EIGHT, JACK.</summary>
	static readonly RANK[] LevelRanks = { RANK.TWO, RANK.TWO, RANK.FIVE, RANK.EIGHT, RANK.JACK };

	/// <summary>Presses keys one after another ("D D Space"); "~" waits a beat for a turn to end.</summary>
	static void Keys(string keys)
	{
		foreach (string key in keys.Split(' '))
			Do(key == "~" ? "wait 0.5" : "key " + key);
	}

	/// <summary>Continues a saved run and walks from the hub into an area.</summary>
	void Enter(int area, SaveData data)
	{
		PlayerPrefs.FilePath = Prefs;
		data.currentArea = Areas.Hub;
		PlayerPrefs.SetString("Save", JsonUtility.ToJson(data));
		GameHost.Boot(PlayerPrefs.FilePath);
		Console.SetOut(log);
		Do("wait 5", "click ShowModeSelectUI", "click OnYesSelected", "wait 2");
		Keys(HubPaths[area]);
		Do("wait 2");
	}

	/// <summary>Enters a suit area at one of its levels: the other suits are aces, every earlier ability is had.</summary>
	void Level(int area, int level, GameMode mode = GameMode.Casual)
	{
		RANK[] ranks = { RANK.ACE, RANK.ACE, RANK.ACE, RANK.ACE };
		bool[] unlocked = { true, true, true, true };
		if (area < Boss)
		{
			ranks[area] = LevelRanks[level];
			unlocked[area] = level > 0;
		}
		Enter(area, new SaveData
		{
			currentGameMode = mode,
			currentClubRank = ranks[0], isClubAbilityUnlocked = unlocked[0],
			currentDiamondRank = ranks[1], isDiamondAbilityUnlocked = unlocked[1],
			currentSpadeRank = ranks[2], isSpadeAbilityUnlocked = unlocked[2],
			currentHeartRank = ranks[3], isHeartAbilityUnlocked = unlocked[3],
		});
	}

	[Fact]
	public void SuitCardsGiveTheSuitAndItsAbilityAndRankCardsChangeTheRank()
	{
		Level(Club, 0);
		Assert.Contains("Card: TWO of NONE", Shown());
		Assert.False(GameBoard.Instance.player.suitSelector.IsSuitUnlocked(SUIT.CLUBS));
		Keys("D D");
		Assert.Contains("Card: TWO of CLUBS", Shown());
		Assert.True(GameBoard.Instance.player.suitSelector.IsSuitUnlocked(SUIT.CLUBS));

		// Club1: the rotator turns the card sideways, so the sideways +2 card is taken; the
		// upright +1 card is taken only once a second rotator has turned it back.
		Level(Club, 1);
		Keys("D ~ D");
		Assert.Contains("Card: FOUR of CLUBS, sideways", Shown());
		Keys("D ~ D");
		Assert.Contains("Card: FIVE of CLUBS", Shown());
	}

	[Fact]
	public void TileEffectsRotatePadsGatesNoRedAndTheFirePad()
	{
		Level(Club, 1);
		Keys("D");
		Assert.Contains("Card: TWO of CLUBS, sideways", Shown());

		// A block carried onto the pressure pad holds the gate open.
		Level(Heart, 0);
		Assert.Equal((4, 8), At(Shown(), '|'));
		Keys("D D E D D E");
		Assert.Equal((-1, -1), At(Shown(), '|'));

		// No dash on the red crossed tile.
		Level(Diamond, 2);
		Keys("D D LeftShift");
		Assert.Equal((4, 3), At(Shown(), '@'));

		// The fire pad sets fire and opens every gate for good.
		Level(Heart, 3);
		Keys("D D D D");
		string screen = Shown();
		Assert.Contains("~ fire", screen);
		Assert.Equal((-1, -1), At(screen, '|'));
		Keys("D");
		Assert.Equal((-1, -1), At(Shown(), '|'));
	}

	[Fact]
	public void TheFourSuitAbilities()
	{
		// Refused while the suit is locked, then had with the club card; refused on a white crossed tile.
		Level(Club, 0);
		Keys("Q");
		Assert.Contains("Card: TWO of NONE\n", Shown());
		Keys("D D Q");
		Assert.Contains("Card: TWO of CLUBS, sideways", Shown());
		Level(Club, 2);
		Keys("D");
		Do("wait 2");
		Keys("D D D D Q");
		Assert.Contains("Card: EIGHT of CLUBS, face down\n", Shown());

		// The dash slides to the goal without flipping the card, which five steps would.
		Level(Diamond, 0);
		Keys("D D LeftShift");
		Do("wait 1");
		Assert.Equal((4, 9), At(Shown(), '@'));
		Assert.Contains("E exit stairs (open)", Shown());

		Level(Spade, 0);
		Keys("D D Space");
		Do("wait 1");
		Assert.Equal((4, 10), At(Shown(), 't'));
		Assert.Equal((-1, -1), At(Shown(), '|'));

		// The carried block goes into the gap ahead and bridges it once dropped; the card and the
		// block each take their 0.1 s to move a tile.
		Level(Heart, 1);
		Keys("D E");
		Engine.SetKey(InControl.Key.D, true);
		GameHost.Run(GameHost.FrameTime);
		Engine.SetKey(InControl.Key.D, false);
		GameHost.Run(0.15f);
		Assert.Equal(4, GameBoard.Instance.player.CurrentTile.y);
		Assert.All(UnityEngine.Object.FindObjectsOfType<Pickupable>(), block => Assert.False(block.IsObjectMoving));
		Keys("~ E D");
		Assert.Equal((4, 5), At(Shown(), '@'));
	}

	[Fact]
	public void HazardsKillTheCardWhichRespawnsOrRestartsTheRoomAndDeathsAreCounted()
	{
		// The +3 is taken, then the card steps back into the scissors: it comes back on the start
		// tile face up and upright with the rank it has now, and the level can still be cleared.
		Level(Club, 2);
		Keys("D");
		Do("wait 2");
		Keys("D D D A");
		Do("wait 1.5");
		Assert.Contains("PLAYER DIED: Scissors", log.ToString());
		Assert.Contains("Achievement unlocked: GET_FIRST_DEATH", log.ToString());
		Assert.Equal((4, 2), At(Shown(), '@'));
		Assert.Contains("Card: EIGHT of CLUBS\n", Shown());
		Assert.Equal(1, GameStats.Instance.TotalNumberOfDeathsForCurrentRun);
		Keys("D");
		Do("wait 1.5");
		Keys("D D D D D Q D D D");
		Do("wait 3");
		Assert.Contains("Goal: JACK of CLUBS, sideways", Shown());

		Level(Club, 2, GameMode.FewestDeaths);
		Keys("D D D");
		Do("wait 3");
		Assert.Contains("STATE: RestartLevelState", log.ToString());
		Assert.Equal(1, GameStats.Instance.TotalNumberOfDeathsForCurrentRun);
		Assert.Contains("Deaths: 1", Shown());
		Assert.Equal((4, 2), At(Shown(), '@'));
		Assert.Contains("Goal: EIGHT of CLUBS, sideways", Shown());

		// Spikes forced down in their windup, as the spade boss's death does, stay down.
		Level(Spade, 2);
		Keys("D");
		GroundSpikes spikes = UnityEngine.Object.FindObjectOfType<GroundSpikes>();
		for (int frame = 0; frame < 600 && !spikes.IsAttacking; frame++)
			GameHost.Run(GameHost.FrameTime);
		spikes.ForceRetracted();
		GameHost.Run(1);
		Assert.Equal((4, 4), At(Shown(), 'v'));
	}

	[Fact]
	public void ClearingALevelRaisesTheSavedRankAndOpensTheNextArea()
	{
		Level(Club, 2);
		Assert.False(GameStats.Instance.IsAreaUnlocked(Areas.Diamond));
		Keys("D");
		Do("wait 2");
		Keys("D D D D Q D Q D D D");
		Do("wait 3");
		Assert.Equal(RANK.EIGHT, SaveManager.Instance.mySaveData.currentClubRank);
		Assert.True(GameStats.Instance.IsAreaUnlocked(Areas.Diamond));
		Assert.Contains("Goal: JACK of CLUBS, sideways", Shown());

		// Skip Level counts as clearing the level: the next one starts with its end card.
		Do("key Escape", "click SkipToNextLevel", "wait 2");
		Assert.Contains("Card: JACK of CLUBS", Shown());
		Assert.Equal(RANK.JACK, JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("Save")).currentClubRank);
	}

	[Fact]
	public void EachBossFallsWithItsAchievementAndTheFinalBossEndsTheRun()
	{
		Level(Club, 4);
		Keys("A Space D Space ~ S S S D Space ~ A Space");
		Do("wait 3");
		Assert.Contains("Achievement unlocked: DEFEAT_CLUB_BOSS", log.ToString());
		Assert.Equal((-1, -1), At(Shown(), '|'));

		// The last level of an area leads back to the hub.
		Level(Diamond, 4);
		Keys("D Space");
		Do("wait 3.5");
		Assert.Contains("Achievement unlocked: DEFEAT_DIAMOND_BOSS", log.ToString());
		Keys("D D D D D W D D D D");
		Do("wait 3");
		Assert.Contains("DiamondsCard: ACE of DIAMONDS", Shown());

		Level(Spade, 4);
		Assert.Equal((4, 2), At(Shown(), 'V'));
		// Three hits, then out of the row the boss fires along (it follows the card's height) and
		// right again for the fourth; then a step aside from the crossbows' shots.
		Keys("D Space ~ ~ Space ~ ~ Space W D Space S D");
		Do("wait 3");
		Assert.Contains("Achievement unlocked: DEFEAT_SPADE_BOSS", log.ToString());
		Assert.Equal((4, 2), At(Shown(), 'v'));

		Level(Heart, 4);
		Keys("A A");
		Do("wait 5");
		Assert.Contains("Achievement unlocked: DEFEAT_HEART_BOSS", log.ToString());

		int bossLogStart = log.ToString().Length;
		Level(Boss, 0);
		Assert.Contains("Goal: KING of SPADES", Shown());
		// A laser goes out when it burns the boss; its switch hit again before the boss is out of
		// the beam burns it once more: the row laser twice as the boss comes down, then the column
		// laser twice as it comes left, all before its first shots.
		Keys("A Space ~ Space A A A W Space Space");
		Do("wait 1");
		Assert.Contains("Achievement unlocked: DEFEAT_FINAL_BOSS", log.ToString());
		Assert.True(GameStats.Instance.DidDefeatFinalBoss);
		Keys("D D D D W");
		Assert.Contains("Card: KING of SPADES", Shown());
		Keys("S S S S S D S");
		Do("wait 3");
		Assert.Contains("Game Completion % 100", Shown());
		Assert.DoesNotContain("PLAYER DIED", log.ToString().Substring(bossLogStart));
	}

	[Fact]
	public void AnAreaResumesAtTheLevelOfItsSavedRank()
	{
		Level(Spade, 3);
		Assert.Equal(3, GameBoard.Instance.currentLevel);
		string screen = Shown();
		Assert.Contains("Card: EIGHT of SPADES", screen);
		Assert.Contains("Goal: JACK of SPADES", screen);
		Assert.Contains("R rotator", screen);
	}
}
