using UnityEngine;
using UnityEngine.UI;

public class LeaderboardEntryPanel : MonoBehaviour
{
	public GameObject aButton;

    public Text nameText;
    public InputField nameField;

    private bool didTriggerBackToMainMenu;

    private void Start()
    {
	    ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(aButton);
    }

    /// <summary>
    /// Names are capped at ten characters; only the first letter keeps its case and later letters
    /// are lowered.
    /// </summary>
    public void OnLetterSelected(string letter)
    {
        //Create a if statement, to see if the player's name is less than 10 characters. If it less than 10... carry on to the next letter if it equal or greater than 10 well.... to bad sorry.
        if (nameText.text.Length < 10)
        {
            if (nameText.text.Length < 1)
            {
                nameText.text += letter;
            }
            else
            {
                nameText.text += letter.ToLower();
            }
        }
    }

    public void OnBackSpaceLetter()
    {
        if (nameText.text.Length > 0)
        {
            //Removes a letter from the string at the end.
            nameText.text = nameText.text.Substring(0, nameText.text.Length - 1);
        }
    }

    public void OnNameEntered()
    {
        // The flag stops a second press from sending a score twice before the panel is destroyed.
        if (!didTriggerBackToMainMenu)
        {
            didTriggerBackToMainMenu = true;
            if (GameStats.Instance.CurrentGameMode == GameMode.Speedrun)
            {
                // Extra data passed with the score: progress completed and whole seconds played.
                LeaderboardsManager.UpdateSpeedrunScore(GameStats.Instance.CalculateSpeedrunLeaderboardScore(),
                    new[]{GameStats.Instance.GetCurrentGameProgressCompleted(), (int)GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.TotalSeconds},
                    nameText.text);
            }
            else if (GameStats.Instance.CurrentGameMode == GameMode.FewestDeaths)
            {
                LeaderboardsManager.UpdateFewestDeathsScore(GameStats.Instance.CalculateFewestDeathsLeaderboardScore(),
                    new[]{GameStats.Instance.GetCurrentGameProgressCompleted(), GameStats.Instance.TotalNumberOfDeathsForCurrentRun},
                    nameText.text);
            }

            Singleton<UIManager>.Instance.BackToMenuFromLeaderboardEntryPanel();
            Destroy(gameObject);
        }
    }
}
