using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steam is not part of this build; each achievement is unlocked once and logged.
/// </summary>
public class AchievementsManager : PersistentSingleton<AchievementsManager>
{
	private HashSet<AchievementEnum> unlockedAchievements = new HashSet<AchievementEnum>();

	public void UnlockAchievement(AchievementEnum achievement)
	{
		if (unlockedAchievements.Add(achievement))
		{
			Debug.Log("Achievement unlocked: " + achievement);
		}
	}
}
