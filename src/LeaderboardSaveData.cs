using System.Collections.Generic;

/// <summary>
/// A board's entries, best first, as stored in PlayerPrefs by LeaderboardsManager.
/// </summary>
[System.Serializable]
public class LeaderboardSaveData
{
	public List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
}
