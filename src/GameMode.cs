/// <summary>
/// Run modes: speedrun (timed), fewest deaths (counted), or casual (neither tracked).
/// </summary>
public enum GameMode
{
	Speedrun,
	FewestDeaths,
	Casual
}
