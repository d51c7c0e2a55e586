/*
 * Yes calls UIManager's LoadGame and no returns to mode selection through DisplayModeSelectUI;
 * either answer then hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueGamePanel : AreYouSurePanel
{
    public override void OnYesSelected()
    {
        UIManager.Instance.LoadGame();
        gameObject.SetActive(false);
    }

    public override void OnNoSelected()
    {
        UIManager.Instance.DisplayModeSelectUI();
        gameObject.SetActive(false);
    }


}
