using UnityEngine;

/// <summary>
/// The analytics service is not part of this build; level completions are only logged.
/// </summary>
public class AnalyticsManager
{
	public static void OnLevelComplete(int level)
	{
		Debug.Log("Analytics: level complete " + level);
	}
}
