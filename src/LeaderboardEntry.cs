/// <summary>
/// One saved run; details are the progress % and then the seconds played (speedruns) or the
/// deaths (fewest deaths).
/// </summary>
[System.Serializable]
public class LeaderboardEntry
{
	public string name;
	public int score;
	public int[] details;
}
