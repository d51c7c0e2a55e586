/*
 * Keeps one fade controller alive across scene loads and runs a screen fade with a callback.
 * TriggerFadeIn blocks UI navigation, stores the callback and starts the animator.
 * OnFadeInComplete then runs that callback once and restores navigation. Later copies destroy
 * themselves in Awake, so Instance keeps pointing at the first one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScreenFadeManager : MonoBehaviour
{
    private static ScreenFadeManager instance;
    public EventSystem currentEventSystem;
    public Animator screenFadeAnimator;
    public Image screenFader;

    public bool IsScreenCurrentlyFading { get; set; }

    public static ScreenFadeManager Instance
    {
        get { return instance; }
    }

    public System.Action MethodAfterFade;

    void Awake()
    {
        if (instance != null && instance != this) 
        { 
            Destroy(gameObject);
            return;
        }
        else
        {
            InitScreenFadeManager();
            DontDestroyOnLoad(gameObject);
        }

    }

    private void Update()
    {
        if (currentEventSystem == null)
        {
            // After a scene change the stored EventSystem can be destroyed; while the reference is
            // null it is looked up again every frame.
            currentEventSystem = FindObjectOfType<EventSystem>();
        }
    }

    public void InitScreenFadeManager()
    {
        instance = this;
    }

    public void TriggerFadeIn(System.Action fade)
    {
        IsScreenCurrentlyFading = true;
        currentEventSystem.sendNavigationEvents = false;
        // Only one callback is held, so a second fade started before completion replaces the
        // first.
        MethodAfterFade = fade;
        screenFadeAnimator.SetTrigger("Fade_In");
    }

    public void OnFadeInComplete()
    {
        IsScreenCurrentlyFading = false;

        if(MethodAfterFade != null)
        {
            MethodAfterFade();
            MethodAfterFade = null;
        }

        // The callback runs before navigation is switched back on.
        if (!currentEventSystem.sendNavigationEvents)
        {
            currentEventSystem.sendNavigationEvents = true;
        }
    }

    public void HideFader()
    {
        screenFader.gameObject.SetActive(false);
    }

}
