using UnityEngine;

/// <summary>
/// Plays clips on temporary sources for sounds that have no source of their own.
/// </summary>
public class AudioSourceSpawner : PersistentSingleton<AudioSourceSpawner>
{
	/// <summary>
	/// A pitch or volume of -1 keeps the source's default.
	/// </summary>
	public AudioSource SpawnAudioSource(AudioClip clip, float lifetime, float pitch, float volume)
	{
		GameObject audioObject = new GameObject("SpawnedAudioSource");
		AudioSource source = audioObject.AddComponent<AudioSource>();
		source.clip = clip;
		if (pitch != -1)
		{
			source.pitch = pitch;
		}
		if (volume != -1)
		{
			source.volume = volume;
		}
		source.Play();
		Destroy(audioObject, lifetime);
		return source;
	}
}
