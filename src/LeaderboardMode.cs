/// <summary>
/// Which leaderboard scope to show: global, friends, or the player's own.
/// </summary>
public enum LeaderboardMode
{
	Global,
	Friends,
	Player
}
