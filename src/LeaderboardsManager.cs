using UnityEngine;

/// <summary>
/// Local leaderboards: each board keeps its ten best scores in PlayerPrefs, best first.
/// </summary>
public class LeaderboardsManager : PersistentSingleton<LeaderboardsManager>
{
	private const int MAX_ENTRIES = 10;

	public static void UpdateSpeedrunScore(int score, int[] details, string name)
	{
		UpdateScore(PlayerPrefKeys.SPEEDRUN_HIGH_SCORES_KEY, score, details, name);
	}

	public static void UpdateFewestDeathsScore(int score, int[] details, string name)
	{
		UpdateScore(PlayerPrefKeys.FEWEST_DEATHS_HIGH_SCORES_KEY, score, details, name);
	}

	/// <summary>
	/// Casual runs are not ranked.
	/// </summary>
	public bool DidEarnASpotOnTheLeaderboard()
	{
		if (GameStats.Instance.CurrentGameMode == GameMode.Speedrun)
		{
			return WouldScoreEnter(LoadBoard(PlayerPrefKeys.SPEEDRUN_HIGH_SCORES_KEY), GameStats.Instance.CalculateSpeedrunLeaderboardScore());
		}
		if (GameStats.Instance.CurrentGameMode == GameMode.FewestDeaths)
		{
			return WouldScoreEnter(LoadBoard(PlayerPrefKeys.FEWEST_DEATHS_HIGH_SCORES_KEY), GameStats.Instance.CalculateFewestDeathsLeaderboardScore());
		}
		return false;
	}

	private static LeaderboardSaveData LoadBoard(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return JsonUtility.FromJson<LeaderboardSaveData>(PlayerPrefs.GetString(key));
		}
		return new LeaderboardSaveData();
	}

	/// <summary>
	/// A score equal to the tenth does not push it out.
	/// </summary>
	private static bool WouldScoreEnter(LeaderboardSaveData board, int score)
	{
		return board.entries.Count < MAX_ENTRIES || score > board.entries[board.entries.Count - 1].score;
	}

	private static void UpdateScore(string key, int score, int[] details, string name)
	{
		LeaderboardSaveData board = LoadBoard(key);
		if (!WouldScoreEnter(board, score))
		{
			return;
		}
		// Inserted after any equal score, so an earlier run keeps its place.
		int index = 0;
		while (index < board.entries.Count && board.entries[index].score >= score)
		{
			index++;
		}
		board.entries.Insert(index, new LeaderboardEntry { name = name, score = score, details = details });
		if (board.entries.Count > MAX_ENTRIES)
		{
			board.entries.RemoveAt(MAX_ENTRIES);
		}
		PlayerPrefs.SetString(key, JsonUtility.ToJson(board));
	}
}
