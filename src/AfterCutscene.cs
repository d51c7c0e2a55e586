using UnityEngine;
using UnityEngine.SceneManagement;

public class AfterCutscene : MonoBehaviour {
    public GameObject pressAnyKeyToSkipText;
    public Animator cutSceneAnimator;
    bool wasAnyKeyCurrentlyHeldDown;
    bool wasAnyKeyHeldDownBefore;
    bool didDecideToSkipTheCutscene;
    private void Update() {
        if (!didDecideToSkipTheCutscene) {
            if (Input.anyKey) {
                wasAnyKeyCurrentlyHeldDown = true;
            } else if (!Input.anyKey && wasAnyKeyCurrentlyHeldDown && !wasAnyKeyHeldDownBefore) {
                wasAnyKeyCurrentlyHeldDown = false;
                wasAnyKeyHeldDownBefore = true;

                pressAnyKeyToSkipText.SetActive(true);
                Invoke("DisablePressAnyKeyToSkipText", 2f);
            } else if (wasAnyKeyCurrentlyHeldDown && wasAnyKeyHeldDownBefore) {
                CancelInvoke();
                didDecideToSkipTheCutscene = true;
                cutSceneAnimator.enabled = false;
                OnAfterCutscene();
            }
        }
    }
    void DisablePressAnyKeyToSkipText() {
        pressAnyKeyToSkipText.SetActive(false);
        wasAnyKeyHeldDownBefore = false;
    }
    public void OnAfterCutscene() {
        UIManager.ShouldAutoReloadLevel = true;
        ScreenFadeManager.Instance.TriggerFadeIn(OnAfterFade);
    }
    void OnAfterFade() {
        SceneManager.LoadSceneAsync("GameScene");
    }
}
