using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// The current run. Ranks, deaths and the final boss live in SaveManager's save data and are saved
/// as soon as they change, so a room restart (which reloads the save) keeps them.
/// </summary>
public class GameStats
{
	protected static GameStats instance;

	/// <summary>
	/// Rank change of each CardRankDifference, in the enum's order.
	/// </summary>
	private static readonly int[] RANK_CHANGES = { 0, -3, -2, -1, 1, 2, 3 };

	public static GameStats Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameStats();
			}
			return instance;
		}
	}

	public GameMode CurrentGameMode { get; set; }

	public Areas currentArea;

	public BindingSourceType currentControlType = BindingSourceType.KeyBindingSource;

	/// <summary>
	/// Advanced by UIManager while a speedrun is played; SaveManager stores it as seconds.
	/// </summary>
	public TimeSpan TotalPlayTimeForCurrentRunInSeconds { get; set; }

	private SaveData Data
	{
		get { return SaveManager.Instance.mySaveData; }
	}

	public int TotalNumberOfDeathsForCurrentRun
	{
		get { return Data.totalNumberOfDeathsForCurrentRun; }
		set
		{
			Data.totalNumberOfDeathsForCurrentRun = value;
			SaveManager.Instance.Save();
		}
	}

	public bool DidDefeatFinalBoss
	{
		get { return Data.didDefeatFinalBoss; }
		set
		{
			Data.didDefeatFinalBoss = value;
			SaveManager.Instance.Save();
		}
	}

	public RANK CurrentClubRank
	{
		get { return Data.currentClubRank; }
	}

	public RANK CurrentDiamondRank
	{
		get { return Data.currentDiamondRank; }
	}

	public RANK CurrentSpadeRank
	{
		get { return Data.currentSpadeRank; }
	}

	public RANK CurrentHeartRank
	{
		get { return Data.currentHeartRank; }
	}

	public string CurrentClubRankString
	{
		get { return RankName(CurrentClubRank) + " of clubs"; }
	}

	public string CurrentDiamondRankString
	{
		get { return RankName(CurrentDiamondRank) + " of diamonds"; }
	}

	public string CurrentSpadeRankString
	{
		get { return RankName(CurrentSpadeRank) + " of spades"; }
	}

	public string CurrentHeartRankString
	{
		get { return RankName(CurrentHeartRank) + " of hearts"; }
	}

	private static string RankName(RANK rank)
	{
		string name = rank.ToString();
		return name.Substring(0, 1) + name.Substring(1).ToLower();
	}

	/// <summary>
	/// Clubs are always open; each next suit opens at a six of the one before; the boss needs an
	/// ace in every suit.
	/// </summary>
	public bool IsAreaUnlocked(Areas area)
	{
		switch (area)
		{
			case Areas.Diamond:
				return CurrentClubRank >= RANK.SIX;
			case Areas.Spade:
				return CurrentDiamondRank >= RANK.SIX;
			case Areas.Heart:
				return CurrentSpadeRank >= RANK.SIX;
			case Areas.Boss:
				return CurrentClubRank == RANK.ACE && CurrentDiamondRank == RANK.ACE && CurrentSpadeRank == RANK.ACE && CurrentHeartRank == RANK.ACE;
			default:
				return true;
		}
	}

	public bool IsAreaComplete(Areas area)
	{
		switch (area)
		{
			case Areas.Club:
				return CurrentClubRank == RANK.ACE;
			case Areas.Diamond:
				return CurrentDiamondRank == RANK.ACE;
			case Areas.Spade:
				return CurrentSpadeRank == RANK.ACE;
			case Areas.Heart:
				return CurrentHeartRank == RANK.ACE;
			case Areas.Boss:
				return DidDefeatFinalBoss;
			default:
				return false;
		}
	}

	public Areas ConvertTileEffectToArea(TileEffect tileEffect)
	{
		switch (tileEffect)
		{
			case TileEffect.ClubAreaEnter:
				return Areas.Club;
			case TileEffect.DiamondAreaEnter:
				return Areas.Diamond;
			case TileEffect.SpadeAreaEnter:
				return Areas.Spade;
			case TileEffect.HeartAreaEnter:
				return Areas.Heart;
			case TileEffect.BossAreaEnter:
				return Areas.Boss;
			default:
				return Areas.Hub;
		}
	}

	public void ChangeCurrentSuitArea(Areas area)
	{
		currentArea = area;
		Data.currentArea = area;
		SaveManager.Instance.Save();
	}

	/// <summary>
	/// Called on the exit stairs and by Skip Level: the current suit area keeps the card's rank.
	/// </summary>
	public void UpdateHubCardRank(RANK rank)
	{
		switch (currentArea)
		{
			case Areas.Club:
				Data.currentClubRank = rank;
				break;
			case Areas.Diamond:
				Data.currentDiamondRank = rank;
				break;
			case Areas.Spade:
				Data.currentSpadeRank = rank;
				break;
			case Areas.Heart:
				Data.currentHeartRank = rank;
				break;
			default:
				return;
		}
		SaveManager.Instance.Save();
	}

	/// <summary>
	/// Returns one less than the level to play, as NextLevel adds one. A locked suit starts at its
	/// first level, which gives the suit; an unlocked one at the first later level whose starting
	/// rank, counted from TWO through the levels' rank differences, reaches the saved rank.
	/// </summary>
	public int GetCurrentStartingLevelForSuit(SUIT suit, bool isSuitUnlocked)
	{
		List<LevelObject> levels = null;
		RANK savedRank = RANK.TWO;
		GameBoard board = Singleton<GameBoard>.Instance;
		switch (suit)
		{
			case SUIT.CLUBS:
				levels = board.clubLevels;
				savedRank = CurrentClubRank;
				break;
			case SUIT.DIAMONDS:
				levels = board.diamondLevels;
				savedRank = CurrentDiamondRank;
				break;
			case SUIT.SPADES:
				levels = board.spadeLevels;
				savedRank = CurrentSpadeRank;
				break;
			case SUIT.HEARTS:
				levels = board.heartLevels;
				savedRank = CurrentHeartRank;
				break;
		}
		if (!isSuitUnlocked || levels == null || levels.Count == 0)
		{
			return -1;
		}
		int rankAtLevel = (int)RANK.TWO + RANK_CHANGES[(int)levels[0].cardRankDifference];
		int level = 1;
		while (level < levels.Count && rankAtLevel < (int)savedRank)
		{
			rankAtLevel += RANK_CHANGES[(int)levels[level].cardRankDifference];
			level++;
		}
		return level - 1;
	}

	/// <summary>
	/// Each suit's rank gives up to 24 (2 a rank above TWO) and the final boss the last 4.
	/// </summary>
	public int GetCurrentGameProgressCompleted()
	{
		int ranks = (int)CurrentClubRank + (int)CurrentDiamondRank + (int)CurrentSpadeRank + (int)CurrentHeartRank;
		return ranks * 2 + (DidDefeatFinalBoss ? 4 : 0);
	}

	/// <summary>
	/// Progress first, then the time left under the 72000 second cap.
	/// </summary>
	public int CalculateSpeedrunLeaderboardScore()
	{
		return GetCurrentGameProgressCompleted() * 100000 + (72000 - Math.Min((int)TotalPlayTimeForCurrentRunInSeconds.TotalSeconds, 72000));
	}

	/// <summary>
	/// Progress first, then the deaths left under the 72000 cap.
	/// </summary>
	public int CalculateFewestDeathsLeaderboardScore()
	{
		return GetCurrentGameProgressCompleted() * 100000 + (72000 - Math.Min(TotalNumberOfDeathsForCurrentRun, 72000));
	}
}
