/*
 * Shows high scores for one of two titles, read as JSON from PlayerPrefs and laid out in a fixed
 * list of slots. OnEnable marks the current title's button, rewires controller navigation around
 * the mode buttons, hides those mode buttons, and fills the slots. The title setters change the
 * title and rebuild the slots. Hiding the panel hands selection back to the leaderboard button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class LeaderboardUI : MonoBehaviour
{
    public LeaderboardTitle title;
    public LeaderboardMode mode;

    public List<LeaderboardEntrySlot> slots;
    // Title Buttons
    public List<Button> titleButtons;
    // Mode Buttons
    public List<Button> modeButtons;

    // Title Headers
    public GameObject speedrunHeaders;
    public GameObject fewestDeathsHeaders;
    public GameObject noScoresFoundText;
    public GameObject lookingForScoresText;

    public OnSelected speedrunButtonOnSelect;
    public OnSelected leaderboardButtonOnSelect;

    public void OnEnable()
    {
        // The title's enum value is used as an index into titleButtons, so the enum order must
        // match the button list order.
        SetTitleButtonToDisable((int)title);

        // Navigation is a struct, so each copy is changed and then assigned back. Title button 0
        // now moves down to whatever mode button 0 moved down to.
        var titleButtonNavigation = titleButtons[0].navigation;
        titleButtonNavigation.selectOnDown = modeButtons[0].navigation.selectOnDown;
 
        titleButtons[0].navigation = titleButtonNavigation;

        // Title button 1 gets the same down target, so both titles skip past the mode row.
        var titleButtonNavigation1 = titleButtons[1].navigation;
        titleButtonNavigation1.selectOnDown = titleButtonNavigation.selectOnDown;

        titleButtons[1].navigation = titleButtonNavigation1;

        // Moving up from the control below the mode row now goes where mode button 0 went up. This
        // needs mode button 0 to have a down target.
        var modeButtonArrowNavigation = modeButtons[0].navigation.selectOnDown.navigation;
        modeButtonArrowNavigation.selectOnUp = modeButtons[0].navigation.selectOnUp;
        modeButtons[0].navigation.selectOnDown.navigation = modeButtonArrowNavigation;

        // This hides every mode button, which is why navigation was routed around them above.
        SetModeButtonToDisable();

        SetupLeaderboard();
    }

    private void OnDisable()
    {
        ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(leaderboardButtonOnSelect.gameObject);
    }

    public void SetTitleButtonToDisable(int titleToUse)
    {
        for (int i = 0; i < titleButtons.Count; i++)
        {
            if (i != titleToUse)
            {
                titleButtons[i].interactable = true;
            }
            else
            {
                titleButtons[i].interactable = false;
                // The current title's button is disabled but still selected, so focus starts on
                // it.
                ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(titleButtons[i].gameObject);
            }
        }
    }

    public void SetModeButtonToDisable()
    {
        for (int i = 0; i < modeButtons.Count; i++)
        {
            modeButtons[i].gameObject.SetActive(false);
        }
    }

    public void SetTitleToSpeedRuns()
    {
        title = LeaderboardTitle.Speedruns;
        SetTitleButtonToDisable((int)title);
        SetupLeaderboard();
    }
    public void SetTitleToHell()
    {
        title = LeaderboardTitle.FewestDeaths;
        SetTitleButtonToDisable((int)title);
        SetupLeaderboard();
    }

    public void SetModeToGlobal()
    {
    }
    public void SetModeToFriends()
    {
    }
    public void SetModeToPlayer()
    {
        mode = LeaderboardMode.Player;
        SetupLeaderboard();
    }

    private void SetupLeaderboard()
    {
        lookingForScoresText.gameObject.SetActive(false);

        // Title headers
        if (title == LeaderboardTitle.Speedruns)
        {
            speedrunHeaders.SetActive(true);
            fewestDeathsHeaders.SetActive(false);
        }
        else if(title == LeaderboardTitle.FewestDeaths)
        {
            speedrunHeaders.SetActive(false);
            fewestDeathsHeaders.SetActive(true);
        }

        noScoresFoundText.SetActive(false);

        // This is null when nothing has been saved for the current title.
        var leaderboardEntries = GetLeaderboardEntries();

        // If no entries exist
        if (leaderboardEntries == null)
        {
            // With an empty list, the fill loop does nothing and the next loop hides every slot.
            leaderboardEntries = new List<LeaderboardEntry>();
            noScoresFoundText.SetActive(true);
        }
        
        // Iterate in order
        for (int i = 0; i < leaderboardEntries.Count; i++)
        {
            // Ranks start at 1. There must be no more entries than slots. For example, 3 entries
            // and 5 slots show slots 0 to 2 as ranks 1 to 3 and hide slots 3 and 4.
            slots[i].SetupLeaderboardEntrySlot(leaderboardEntries[i], title, i + 1);
            slots[i].gameObject.SetActive(true);
        }

        // Disable extras
        for (int i = leaderboardEntries.Count; i < slots.Count; i++)
        {
            slots[i].gameObject.SetActive(false);
        }
    }

    public List<LeaderboardEntry> GetLeaderboardEntries()
    {
        // The enum's zero value reads the speedrun key. Any other title reads the fewest-deaths
        // key.
        if (title == 0)
        {
            if (PlayerPrefs.HasKey("SpeedRunHighScores"))
            {
                // The stored JSON must match LeaderboardSaveData, whose entries list is returned.
                return JsonUtility.FromJson<LeaderboardSaveData>(PlayerPrefs.GetString("SpeedRunHighScores")).entries;
            }
        }
        else
        {
            if (PlayerPrefs.HasKey("FewestDeathsHighScores"))
            {
                return JsonUtility.FromJson<LeaderboardSaveData>(PlayerPrefs.GetString("FewestDeathsHighScores")).entries;
            }
        }
        return null;
    }

    public void GoBack()
    {
        // Deactivating the panel fires OnDisable, which moves selection back to the leaderboard
        // button.
        gameObject.SetActive(false);
    }
}
