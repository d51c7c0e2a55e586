/*
 * Fills one leaderboard row from a saved entry: rank, name and progress percentage, then the
 * second detail shown as a formatted play time on the speedrun board or a plain death count
 * otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardEntrySlot : MonoBehaviour
{
	public Text rankText;
	public Text nameText;
	public Text progressText;
	/// <summary>
	/// Time spent for speedruns, death count for fewest deaths.
	/// </summary>
	public Text scoreText;

	public void SetupLeaderboardEntrySlot(LeaderboardEntry entry, LeaderboardTitle title, int rank)
	{
		rankText.text = rank.ToString();
		nameText.text = entry.name;
		progressText.text = entry.details[0] + "%";
		if (title == LeaderboardTitle.Speedruns)
		{
			TimeSpan time = TimeSpan.FromSeconds(entry.details[1]);
			// For example, 3725 seconds shows as 01:02:05.
			scoreText.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
		}
		else
		{
			scoreText.text = entry.details[1].ToString();
		}
	}
}
