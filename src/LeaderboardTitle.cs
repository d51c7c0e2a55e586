/// <summary>
/// The two leaderboards: speedrun times and fewest deaths.
/// </summary>
public enum LeaderboardTitle
{
	Speedruns,
	FewestDeaths
}
