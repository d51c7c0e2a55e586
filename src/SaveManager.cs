/*
 * A lazily created singleton that keeps the current SaveData in memory and persists it as
 * pretty-printed JSON under the PlayerPrefs key "Save". StartNewGame builds and writes fresh data,
 * and Load reads the data only when the key exists. Save copies play time from GameStats before
 * writing, and DeleteSave removes the key.
 */
using System;
using UnityEngine;

public class SaveManager
{
	protected static SaveManager instance;

	private string jsonString;

	public SaveData mySaveData;

	/// <summary>
	/// Set to true only by Load when a save is found, and cleared by DeleteSave; StartNewGame does
	/// not set it.
	/// </summary>
	public bool DoesSaveFileExist { get; set; }

	public static SaveManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SaveManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// The protected constructor means instances come from Instance. InitializeGameStats is a
	/// virtual hook that does nothing here.
	/// </summary>
	protected SaveManager()
	{
		InitializeGameStats();
	}

	protected virtual void InitializeGameStats()
	{
	}

	public void StartNewGame(GameMode modeToStart)
	{
		SaveData saveData = new SaveData();
		saveData.currentGameMode = modeToStart;
		saveData.currentArea = Areas.Tutorial;
		saveData.currentHeartRank = RANK.TWO;
		saveData.currentClubRank = saveData.currentDiamondRank = saveData.currentSpadeRank = RANK.TWO;
		saveData.isClubAbilityUnlocked = saveData.isDiamondAbilityUnlocked = saveData.isSpadeAbilityUnlocked = saveData.isHeartAbilityUnlocked = false;
		saveData.totalNumberOfDeathsForCurrentRun = 0;
		saveData.totalPlayTimeForCurrentRunInSeconds = 0.0;
		saveData.didDefeatFinalBoss = false;
		mySaveData = saveData;
		// Play time is also reset in GameStats, since Save later copies it back from there.
		GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.Zero;
		PlayerPrefs.SetString("Save", JsonUtility.ToJson(mySaveData, true));
	}

	public void Load()
	{
		// With no stored key, mySaveData and DoesSaveFileExist keep their previous values.
		if (PlayerPrefs.HasKey("Save"))
		{
			mySaveData = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("Save"));
			GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds = TimeSpan.FromSeconds(mySaveData.totalPlayTimeForCurrentRunInSeconds);
			DoesSaveFileExist = true;
		}
	}

	public void Save()
	{
		// Requires mySaveData to have been set by StartNewGame or Load first.
		mySaveData.totalPlayTimeForCurrentRunInSeconds = GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.TotalSeconds;
		PlayerPrefs.SetString("Save", JsonUtility.ToJson(mySaveData, true));
	}

	public void DeleteSave()
	{
		// Only the stored key is removed; mySaveData stays in memory.
		DoesSaveFileExist = false;
		PlayerPrefs.DeleteKey("Save");
	}
}
