/*
 * Drives the options panel: on Awake it loads stored choices from PlayerPrefs into the labels, the
 * screen mode and the volume sliders. Each later change is written back to PlayerPrefs as it
 * happens. Slider changes set exposed parameters on the audio mixer behind the background music
 * source, then store both the slider position and the resulting mixer value. Closing deactivates
 * the object, which runs OnDisable and hands UI selection back to the options button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsUI : MonoBehaviour
{
    [SerializeField] private Text slowMoModeText;
    [SerializeField] private Text fullscreenText;
    [SerializeField] private Text tutorialTipsText;
    public OnSelected fullScreenButtonOnSelect;
    public OnSelected optionsButtonOnSelect;
    public Slider musicSlider;
    public Slider sfxSlider;
    public SetSliderSpriteBasedOnSliderValue musicHandleSetter;
    public SetSliderSpriteBasedOnSliderValue sfxHandleSetter;


    private void Awake()
    {
        SetOptions();
    }

    public void SetOptions()
    {
        SetFullscreen();
        SetSliders();
        // SlowMoMode defaults to 0, so with nothing stored the label reads disabled.
        slowMoModeText.text = PlayerPrefs.GetInt("SlowMoMode", 0) > 0 ? "Slow Mo Mode Enabled" : "Slow Mo Mode Disabled";
    }

    private void OnDisable()
    {
        // Relies on ScreenFadeManager having found an EventSystem. Moving selection here leaves
        // keyboard and controller navigation with a selected object after the panel closes.
        ScreenFadeManager.Instance.currentEventSystem.SetSelectedGameObject(optionsButtonOnSelect.gameObject);
    }

    public void SetFullscreen()
    {
        // Fullscreen defaults to 1, so with nothing stored the game runs fullscreen.
        if (PlayerPrefs.GetInt("Fullscreen", 1) > 0)
        {
            Screen.fullScreen = true;
			fullscreenText.text = "Fullscreen Enabled";
        }
        else
        {
            Screen.fullScreen = false;
			fullscreenText.text = "Fullscreen Disabled";
        }    
    }

    public void SetSliders()
    {
        musicSlider.value = PlayerPrefs.GetFloat("MusicSlider", 1);
        sfxSlider.value = PlayerPrefs.GetFloat("SFXSlider", 1);

        // Handle sprites are chosen from the slider value, so they are refreshed only after the
        // values above are set.
        musicHandleSetter.SetSpriteBasedOnSliderValue();
        sfxHandleSetter.SetSpriteBasedOnSliderValue();
    }

    public void OnMusicSliderChanged()
    {
        // Converts the linear slider value to decibels: 1 gives 0 dB, 0.5 gives about -6 dB, and
        // 0.1 gives -20 dB.
        AdvancedSoundManager.Instance.backgroundMusicSource.outputAudioMixerGroup.audioMixer.SetFloat("musicVol", Mathf.Log10(musicSlider.value) * 20);
        PlayerPrefs.SetFloat("MusicSlider", musicSlider.value);
        

        float musicVolume = 0.0f;
        // Reads the parameter back from the mixer, so MusicMixerVolume stores the value the mixer
        // actually holds.
        AdvancedSoundManager.Instance.backgroundMusicSource.outputAudioMixerGroup.audioMixer.GetFloat("musicVol", out musicVolume);
        PlayerPrefs.SetFloat("MusicMixerVolume", musicVolume);
    }

    public void OnSFXSliderChanged()
    {
        // The SFX parameter is set on the same mixer as music, reached through the background
        // music source's output group.
        AdvancedSoundManager.Instance.backgroundMusicSource.outputAudioMixerGroup.audioMixer.SetFloat("sfxVol", Mathf.Log10(sfxSlider.value) * 20);
        PlayerPrefs.SetFloat("SFXSlider", sfxSlider.value);

        float sfxVolume = 0.0f;
        AdvancedSoundManager.Instance.backgroundMusicSource.outputAudioMixerGroup.audioMixer.GetFloat("sfxVol", out sfxVolume);
        PlayerPrefs.SetFloat("SFXMixerVolume", sfxVolume);

    }

    public void ToggleFullscreen()
    {
        if (PlayerPrefs.GetInt("Fullscreen", 1) > 0)
        {
            PlayerPrefs.SetInt("Fullscreen", 0);
            Screen.fullScreen = false;
            fullscreenText.text = "Fullscreen Disabled";
        }
        else
        {
            PlayerPrefs.SetInt("Fullscreen", 1);
            Screen.fullScreen = true;
            fullscreenText.text = "Fullscreen Enabled";
        }
    }

    public void ToggleSlowMoMode()
    {
        if (PlayerPrefs.GetInt("SlowMoMode", 0) > 0)
        {
            PlayerPrefs.SetInt("SlowMoMode", 0);
            slowMoModeText.text = "Slow Mo Mode Disabled";
        }
        else
        {
            PlayerPrefs.SetInt("SlowMoMode", 1);
            slowMoModeText.text = "Slow Mo Mode Enabled";
        }
    }

    public void SaveOptions()
    {
        // Values are already saved as they change; deactivating the panel is what triggers
        // OnDisable.
        gameObject.SetActive(false);
    }
}
