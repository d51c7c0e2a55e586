using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
    public Image gameCompleteImage;
    public Text gameTitleText;
    public Text gameOverText;
    public OnSelected backToMenuOnSelected; // force highlighted for this so its a nice selection at the end

    public void SetupGameOverPanel()
    {

        // At 100% or more the completion image is shown and the title text is left as it is.
        if(GameStats.Instance.GetCurrentGameProgressCompleted() >= 100)
        {
            gameCompleteImage.gameObject.SetActive(true);
        }
        else
        {
            gameCompleteImage.gameObject.SetActive(false);
            gameTitleText.text = "Game Over";
        }

        gameOverText.text = "Game Completion % " + GameStats.Instance.GetCurrentGameProgressCompleted();

        // add whatever extra data the modes need, fewest deaths needs death count
        if (GameStats.Instance.CurrentGameMode != GameMode.Casual)
        {
            if(GameStats.Instance.CurrentGameMode == GameMode.FewestDeaths)
            {
                gameOverText.text += "\nDeath Count: " + GameStats.Instance.TotalNumberOfDeathsForCurrentRun;
            }
            else if(GameStats.Instance.CurrentGameMode == GameMode.Speedrun)// speedrun needs the timer and the death count
            {
                // Example: 1 hour 5 minutes 9 seconds prints as 01:05:09. The Hours field does not
                // include whole days.
                gameOverText.text += "\nTime Spent: " + string.Format("{0:00}:{1:00}:{2:00}", GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Hours, GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Minutes, GameStats.Instance.TotalPlayTimeForCurrentRunInSeconds.Seconds);
                gameOverText.text += "\nDeath Count: " + GameStats.Instance.TotalNumberOfDeathsForCurrentRun;
            }
        }

        // Deselect and Reselect the backToMenuSelect button so it is selceted.
        StopAllCoroutines();
        // StopAllCoroutines above keeps repeated calls from queuing more than one delayed
        // selection.
        StartCoroutine(TriggerButtonSelectAfterFrame());
        backToMenuOnSelected.ForceHighlightSelect();
    }
    private IEnumerator TriggerButtonSelectAfterFrame()
    {
        // Wait one frame, then clear and set the selection, so the event system registers a fresh
        // selection of the button.
        yield return null;

        ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(null);
        ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(backToMenuOnSelected.gameObject);

    }
}
