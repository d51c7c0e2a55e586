/*
 * The serializable record that SaveManager writes as JSON. It holds the game mode and area, a rank
 * and an ability-unlocked flag for each of the four suits, the death count, play time in seconds,
 * and whether the final boss was beaten.
 */
using System;

[Serializable]
public class SaveData
{
	public GameMode currentGameMode;

	public Areas currentArea;

	public RANK currentClubRank;

	public bool isClubAbilityUnlocked;

	public RANK currentDiamondRank;

	public bool isDiamondAbilityUnlocked;

	public RANK currentSpadeRank;

	public bool isSpadeAbilityUnlocked;

	public RANK currentHeartRank;

	public bool isHeartAbilityUnlocked;

	public int totalNumberOfDeathsForCurrentRun;

	public double totalPlayTimeForCurrentRunInSeconds;

	public bool didDefeatFinalBoss;
}
