/*
 * Credits panel whose buttons open two external pages in the browser or hide the panel; hiding it
 * by any means runs OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsUI : MonoBehaviour
{
    [SerializeField]
    public OnSelected backButtonOnSelected = null;

    [SerializeField]
    public OnSelected creditsButtonOnSelected = null;

    private void OnDisable()
    {
        // Returns menu focus to the credits button so keyboard or gamepad navigation continues
        // after the panel closes.
        ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(creditsButtonOnSelected.gameObject);
    }

    public void OpenDiscordLink()
    {
        Application.OpenURL("https://chat.example/invite");
    }

    public void OpenTwitterLink()
    {
        Application.OpenURL("https://social.example/studio");
    }

    public void Back()
    {
        this.gameObject.SetActive(false);
    }
}
