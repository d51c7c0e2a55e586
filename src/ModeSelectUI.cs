/*
 * Checks each frame which button the event system has selected and shows the description for the
 * matching game mode, hiding it when another control or nothing is selected. The chosen mode is
 * stored in a private field, and when the panel is turned off, selection returns to the mode
 * select button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ModeSelectUI : MonoBehaviour
{
    // Attached to the main menu as a child component

    public Text modeDescriptionText;

    public OnSelected chillButtonOnSelect;
    public OnSelected speedrunButtonOnSelect;
    public OnSelected hellButtonOnSelect;
    public OnSelected modeSelectButtonOnSelect;

    private EventSystem eventSystem;
    private GameMode currentGameModeSelected;

    private void OnEnable()
    {
        // Cached here because Update reads it every frame, so Update relies on OnEnable having run
        // first.
        this.eventSystem = EventSystem.current;
        
    }
    private void OnDisable()
    {
        // Gives focus back to the mode select button so navigation still has a selected control
        // after this panel closes.
        ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(modeSelectButtonOnSelect.gameObject);
    }

    public void SetMode(GameMode mode)
    {
        currentGameModeSelected = mode;
        modeDescriptionText.text = GetTextDescriptionForMode(mode);
        modeDescriptionText.gameObject.SetActive(true);
    }

    private void Update()
    {
        if(eventSystem.currentSelectedGameObject == null)
        {
            // hides the mode description when you navigate between top level buttons from the menu
            modeDescriptionText.gameObject.SetActive(false);
            return;
        }

        // SetMode runs on every frame while a mode button stays selected, rewriting the same text
        // and activating the same object each time.
        if(eventSystem.currentSelectedGameObject == chillButtonOnSelect.gameObject)
        {
            SetMode(GameMode.Casual);
        }
        else if(eventSystem.currentSelectedGameObject == speedrunButtonOnSelect.gameObject)
        {
            SetMode(GameMode.Speedrun);
        }
        else if (eventSystem.currentSelectedGameObject == hellButtonOnSelect.gameObject)
        {
            SetMode(GameMode.FewestDeaths);
        }
        else{
            modeDescriptionText.gameObject.SetActive(false);
        }
    }

    private string GetTextDescriptionForMode(GameMode mode)
    {
        switch (mode)
        {
            case GameMode.Casual:
                return "Chill Mode" + "\n\nNo Death Counter, No Timer" + "\nDeaths do not restart the room" + "\nprogress is saved between rooms";
            case GameMode.Speedrun:
                return "Every second counts" + "\n\nLeaderboard ranked on fastest time" + "\nDeaths do not restart the room" + "\nprogress is saved between rooms";
            case GameMode.FewestDeaths:
            // FewestDeaths shares the default branch, so any other mode value also gets this
            // description.
            default:
                return "Every death counts" + "\n\nLeaderboard ranked on fewest deaths" + "\nDeaths restart the room" + "\nprogress is saved between rooms";
        }
    }

    public void GoBack()
    {
        this.gameObject.SetActive(false);
    }

}
