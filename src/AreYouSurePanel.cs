using UnityEngine;

public class AreYouSurePanel : MonoBehaviour
{
    public OnSelected yesButton;
    public OnSelected modeSelectButton;

    protected virtual void OnDisable()
    {
        // Closing the panel returns the selection to the mode-select button, so controller
        // navigation still has a focused button.
        ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(modeSelectButton.gameObject);
    }
    /// <summary>
    /// Triggers the exit game function in the ui manager.
    /// </summary>
    public virtual void OnYesSelected()
    {
        Singleton<UIManager>.Instance.ExitGame();
    }

    /// <summary>
    /// A button that disables this panel if they selected no.
    /// </summary>
    public virtual void OnNoSelected()
    {
        this.gameObject.SetActive(false);
    }
}
