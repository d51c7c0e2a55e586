using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * To Utilize the Audio Events System
 * 1.) Set up a Simple Audio Event / Random Audio Event Asset for the various sound effects in game.  Drag these sound effects into the Advanced Sound Manager
 * 2.) Then utilize AdvancedSoundManager.Instance.GetAudio with the respective name to get the Audio Event
 * 3.) Then use AdvancedSoundManager.Instance.PlayAudioEventOn(audioEventToPlay, audioSourceToPlayOn, playOneShot) to play a sound effect.
 */   
    

// -------------------------------
// === Abstract Classes Below ===
// -------------------------------


/// <summary>
/// Abstract audio event.
/// </summary>
public abstract class AudioEvent : ScriptableObject
{
	/// <summary>
	/// Used as the key in the sound manager's dictionaries, so it must be unique within each list.
	/// </summary>
	public string AudioEventName;

    /// <summary>
    /// A null source asks the event to spawn a temporary speaker instead of using a fixed one.
    /// </summary>
    public abstract void Play (AudioSource source = null);
    public abstract AudioClip GetAudioClip();
    public abstract bool IsAudioSourcePlayingAudioEvent(AudioSource sourceToCheck);
}

/// <summary>
/// Min max range attribute.
/// </summary>
public class MinMaxRangeAttribute : Attribute
{
	public float Min { get; private set; }
	public float Max { get; private set; }
	
	public MinMaxRangeAttribute (float min, float max)
	{
		Min = min;
		Max = max;
	}
}

// -------------------------------------
// === Simple Audio Event Class Below ===
// -------------------------------------

/// <summary>
/// Simple audio event.
/// </summary>
[CreateAssetMenu (menuName = "My Tools/Audio Events/Create Simple Audio Event")]
public class SimpleAudioEvent : AudioEvent
{
	public AudioClip clip;
	public RangedFloat volume;
	[MinMaxRange (0, 2)]
	public RangedFloat pitch;

    Vector3 cameraPos = new Vector3(0, 0, -10);

    /// <summary>
    /// Play the specified source.
    /// </summary>
    /// <param name="source">Source.</param>
    public override void Play (AudioSource source = null)
	{


        if (clip == null) {
			return;
		}

		// Uses Unity's bool conversion, so a destroyed source counts as absent and falls through
		// to a spawned one.
		if (source)
		{
			source.clip = clip;
			// Volume and pitch are drawn anew on each play, e.g. a pitch range of 0.9 to 1.1 gives
			// a slightly different sound each time.
			source.volume = UnityEngine.Random.Range (volume.minValue, volume.maxValue);
			source.pitch = UnityEngine.Random.Range (pitch.minValue, pitch.maxValue);
			source.Play ();
		}
		else
		{
            // Spawns a one-shot speaker with 2 as its second argument and a random pitch and
            // volume.
            AudioSourceSpawner.Instance.SpawnAudioSource(clip, 2, UnityEngine.Random.Range(pitch.minValue, pitch.maxValue), UnityEngine.Random.Range(volume.minValue, volume.maxValue));
		}
	}

    /// <summary>
    /// Gets the audio clip.
    /// </summary>
    /// <returns>The audio clip.</returns>
	public override AudioClip GetAudioClip()
	{
		return clip;
	}

    /// <summary>
    /// Determines whether this instance is audio source playing audio event the specified sourceToCheck.
    /// </summary>
    /// <returns><c>true</c> if this instance is audio source playing audio event the specified sourceToCheck; otherwise, <c>false</c>.</returns>
    /// <param name="sourceToCheck">Source to check.</param>
    public override bool IsAudioSourcePlayingAudioEvent(AudioSource sourceToCheck)
	{
		// True only while the source is actually playing this exact clip, so a stopped source with
		// this clip returns false.
		if (sourceToCheck != null && sourceToCheck.clip != null && sourceToCheck.isPlaying) {
			if (sourceToCheck.clip == clip) {
				return true;
			}
		}

		return false;
    }
}



// ------------------------------------
// === Random Audio Event Class Below ===
// ------------------------------------

/// <summary>
/// Random audio event.
/// </summary>
[CreateAssetMenu (menuName = "My Tools/Audio Events/Create Random Audio Event")]
public class RandomAudioEvent : AudioEvent
{
	public List<AudioClip> clips;
	public RangedFloat volume;
	[MinMaxRange (0, 2)]
	public RangedFloat pitch;



	/// <summary>
	/// Index of the last random pick, with -1 meaning none yet, so the first pick may be any clip.
	/// </summary>
	private int lastPlayedAudioClip = - 1;

    /// <summary>
    /// Play the specified source.
    /// </summary>
    /// <param name="source">Source.</param>
    public override void Play (AudioSource source = null)
	{



		if (clips.Count == 0) {
			return;
		}

		if (source)
		{
			// A single clip skips the random pick, since the no-repeat loop would never end with
			// only one index.
			if (clips.Count == 1)
			{
				source.clip = clips[0];
			}
			else
			{
                source.clip = GetNewRandomAudioClip();
			}
			
			source.volume = UnityEngine.Random.Range (volume.minValue, volume.maxValue);
			source.pitch = UnityEngine.Random.Range (pitch.minValue, pitch.maxValue);
			source.Play ();
		}
		else
		{
			AudioClip clipToPlay;
			if (clips.Count == 1)
			{
				clipToPlay = clips[0];
			}
			else
			{
				clipToPlay = GetNewRandomAudioClip();
			}

            // The spawn path passes -1 for pitch and volume instead of drawing from the ranges the
            // source path uses.
            AudioSourceSpawner.Instance.SpawnAudioSource(clipToPlay, 2, -1, -1);
		}
	}

    /// <summary>
    /// Gets the new random audio clip.
    /// </summary>
    /// <returns>The new random audio clip.</returns>
    private AudioClip GetNewRandomAudioClip()
    {
        int rand = UnityEngine.Random.Range(0, clips.Count);
        // Redraws until the index differs from the last one, so the same clip never plays twice in
        // a row. This needs at least two clips.
        while (rand == lastPlayedAudioClip)
        {
            rand = UnityEngine.Random.Range(0, clips.Count);
        }
        lastPlayedAudioClip = rand;
        return clips[rand];
    }

    /// <summary>
    /// Gets the audio clip.
    /// </summary>
    /// <returns>The audio clip.</returns>
    public override AudioClip GetAudioClip()
	{
        // The first clip stands for the event when the manager checks whether a source already
        // holds it.
        if (clips.Count > 0)
        {
            return clips[0];
        }

        return null;
	}

    /// <summary>
    /// Determines whether this instance is audio source playing audio event the specified sourceToCheck.
    /// </summary>
    /// <returns><c>true</c> if this instance is audio source playing audio event the specified sourceToCheck; otherwise, <c>false</c>.</returns>
    /// <param name="sourceToCheck">Source to check.</param>
    public override bool IsAudioSourcePlayingAudioEvent(AudioSource sourceToCheck)
	{
		if (sourceToCheck != null && sourceToCheck.clip != null && sourceToCheck.isPlaying) {
			// Any clip in the list counts, so a source playing a different variant still reports
			// this event as playing.
			if (clips.Contains(sourceToCheck.clip)) {
				return true;
			}
		}
		return false;
	}
}
