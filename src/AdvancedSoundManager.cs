using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Persistent singleton; the first instance to wake survives scene loads and any later copy
/// destroys its own GameObject.
/// </summary>
public class AdvancedSoundManager : MonoBehaviour
{
    public static AdvancedSoundManager Instance {
        get {
            return instance;
        }
    }

    public const string MAIN_MENU_BACKGROUND_MUSIC = "Track_1";
    public const string IN_GAME_BACKGROUND_MUSIC = "Track_2";

    public const string MENU_OPTION_SELECTED = "007_menu_option";
    public const string GENERIC_BUTTON_CLICK = "008_generic_button";
    public const string BACK_BUTTON_CLICK = "009_back_button";

    public List<AudioEvent> uiAndOtherSounds;
    public List<AudioEvent> backgroundMusic;

    public AudioSource uiAndOtherSource;
    public AudioSource backgroundMusicSource;

    private static AdvancedSoundManager instance;
    private Dictionary<string, AudioEvent> uiAndOtherSoundsDictionary;
    private Dictionary<string, AudioEvent> backgroundMusicDictionary;

    private void Awake() {
        // A duplicate from a reloaded scene is destroyed before it can overwrite the instance or
        // its dictionaries.
        if (instance != null && instance != this) {
            Destroy(gameObject);
        } else {
            InitializeAdvancedSoundManager();
            DontDestroyOnLoad(gameObject);
        }
    }

    private void InitializeAdvancedSoundManager() {
        instance = this;

        // DICTIONARIES INITIALIZATION
        uiAndOtherSoundsDictionary = new Dictionary<string, AudioEvent>();
        backgroundMusicDictionary = new Dictionary<string, AudioEvent>();

        // Event names are dictionary keys, so two events sharing a name throw on Add and stop
        // initialization partway.
        for (int x = 0; x < uiAndOtherSounds.Count; x++) {
            uiAndOtherSoundsDictionary.Add(uiAndOtherSounds[x].AudioEventName, uiAndOtherSounds[x]);
        }
        for (int x = 0; x < backgroundMusic.Count; x++) {
            backgroundMusicDictionary.Add(backgroundMusic[x].AudioEventName, backgroundMusic[x]);
        }

        // Both mixer values are read through the music source's mixer, so sfxVol only applies if
        // the UI source shares that mixer. A missing PlayerPrefs key yields 0.
        backgroundMusicSource.outputAudioMixerGroup.audioMixer.SetFloat("musicVol", PlayerPrefs.GetFloat("MusicMixerVolume"));
        backgroundMusicSource.outputAudioMixerGroup.audioMixer.SetFloat("sfxVol", PlayerPrefs.GetFloat("SFXMixerVolume"));
    }

    #region Auido Source Getters
    /// <summary>
    /// Gets the background music audio source.
    /// </summary>
    /// <returns>The background music audio source.</returns>
    public AudioSource GetBackgroundMusicAudioSource() {
        return backgroundMusicSource;
    }

    /// <summary>
    /// Gets the UI and other audio source.
    /// </summary>
    /// <returns>The UI and other audio source.</returns>
    public AudioSource GetUIAndOtherAudioSource() {
        return uiAndOtherSource;
    }
    #endregion

    /// <summary>
    /// Plays the background music.
    /// </summary>
    /// <param name="audioEventName">Audio event name.</param>
    /// <param name="shouldRestartTrack">If set to <c>true</c> should restart track.</param>
    public void PlayBackgroundMusic(string audioEventName, bool shouldRestartTrack = false) {
        // Compares the clip's asset name with the event name, so a match only happens when the
        // clip is named like its event. Then the current clip restarts without new random volume
        // or pitch.
        if (backgroundMusicSource.enabled && backgroundMusicSource.clip != null && backgroundMusicSource.clip.name == audioEventName) {
            backgroundMusicSource.Play();
        } else {
            AudioEvent trackToPlay = GetBackgroundMusic(audioEventName);
            if (trackToPlay != null) {
                // A disabled music source quietly skips a known track; only an unknown name is
                // logged.
                if (backgroundMusicSource.enabled) {
                    trackToPlay.Play(backgroundMusicSource);
                }
            } else {
                Debug.LogError(audioEventName + " was not found");
            }
        }
    }

    /// <summary>
    /// Gets the background music.
    /// </summary>
    /// <returns>The background music.</returns>
    /// <param name="name">Name.</param>
    private AudioEvent GetBackgroundMusic(string name) {
        AudioEvent track;
        // TryGetValue leaves track null for an unknown name, which the caller treats as not found.
        backgroundMusicDictionary.TryGetValue(name, out track);
        return track;
    }

    /// <summary>
    /// Plays the audio event on.
    /// </summary>
    /// <param name="eventToPlay">Event to play.</param>
    /// <param name="sourceToPlayOn">Source to play on.</param>
    /// <param name="playOneShot">If set to <c>true</c> play one shot.</param>
    /// <param name="delay">Delay.</param>
    public void PlayAudioEventOn(AudioEvent eventToPlay, AudioSource sourceToPlayOn, bool playOneShot = false, float delay = 0) {
        if (sourceToPlayOn.enabled) {
            if (eventToPlay != null) {
                // Non-one-shot replay of the same clip restarts the source as is, keeping the
                // volume and pitch from the last Play.
                if (!playOneShot && sourceToPlayOn.clip != null) {
                    if (sourceToPlayOn.clip == eventToPlay.GetAudioClip()) {
                        sourceToPlayOn.Play();
                        return;
                    }
                }

                // The delay path carries the source through, so the coroutine plays on it rather
                // than on the UI source.
                if (delay > 0) {
                    StartCoroutine(PlaySoundEffectWithDelay(eventToPlay, playOneShot, delay, sourceToPlayOn));
                } else {
                    // One-shot playback passes null, so the event spawns its own speaker and the
                    // given source is only used for the enabled check.
                    if (sourceToPlayOn != null && !playOneShot) {
                        eventToPlay.Play(sourceToPlayOn);
                    }
                    else if (playOneShot) {
                        eventToPlay.Play(null);
                    }
                }
            }
        } else {
            print("CLIP IS NULL");
        }
    }

    /// <summary>
    /// Plaies the audio event on user interface audio source.
    /// </summary>
    /// <param name="audioEventToPlay">Audio event to play.</param>
    /// <param name="playOneShot">If set to <c>true</c> play one shot.</param>
    /// <param name="delay">Delay.</param>
    public void PlayAudioEventOnUIAudioSource(AudioEvent audioEventToPlay, bool playOneShot, float delay = 0) {
        if (uiAndOtherSource.enabled) {
            if (audioEventToPlay != null) {
                if (!playOneShot && uiAndOtherSource.clip != null) {
                    if (uiAndOtherSource.clip == audioEventToPlay.GetAudioClip()) {
                        uiAndOtherSource.Play();
                        return;
                    }

                }

                if (delay > 0) {
                    // No source is passed, so after the delay a non-one-shot event falls back to
                    // uiAndOtherSource.
                    StartCoroutine(PlaySoundEffectWithDelay(audioEventToPlay, playOneShot, delay));
                } else {
                    if (!playOneShot) {
                        audioEventToPlay.Play(uiAndOtherSource);
                    } else {
                        audioEventToPlay.Play(null);
                    }

                }
            }
        } else {
            print("CLIP IS NULL");
        }
    }

    /// <summary>
    /// Plaies the sound effect with delay.
    /// </summary>
    /// <returns>The sound effect with delay.</returns>
    /// <param name="soundEffect">Sound effect.</param>
    /// <param name="playOneShot">If set to <c>true</c> play one shot.</param>
    /// <param name="delay">Delay.</param>
    private IEnumerator PlaySoundEffectWithDelay(AudioEvent soundEffect, bool playOneShot, float delay, AudioSource sourceToUse = null) {
        // The wait uses scaled time, so a zero timeScale holds delayed sounds back.
        yield return new WaitForSeconds(delay);
        if (playOneShot) {
            soundEffect.Play(null);
        } else {
            if (sourceToUse == null) {
                soundEffect.Play(uiAndOtherSource);
            } else {
                soundEffect.Play(sourceToUse);
            }
        }
    }

    /// <summary>
    /// Return the AudioEvent based on the string name passed in
    /// </summary>
    /// <returns>The audio.</returns>
    /// <param name="name">Name.</param>
    public AudioEvent GetAudio(string name) {
        // The indexer throws KeyNotFoundException for an unknown name instead of returning null.
        return uiAndOtherSoundsDictionary[name];
    }
}
