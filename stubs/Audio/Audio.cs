// Stand-in for Unity's audio (AudioClip, AudioSource, UnityEngine.Audio mixer): state only, no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
		/// <summary>
		/// Every clip lasts one second unless set here; in Unity length is read-only and comes from
		/// the clip's audio data.
		/// </summary>
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		private bool playing, paused;
		private float startedAt, pausedAt;

		public float time => playing ? (paused ? pausedAt : Time.unscaledTime) - startedAt : 0f;
		public bool isPlaying => playing && !paused && time >= 0f && (loop || time < clip.length);

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			if (clip == null) return;
			playing = true;
			paused = false;
			startedAt = Time.unscaledTime + delay;
		}

		/// <summary>
		/// Does nothing here; Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
		public void Stop() { playing = false; paused = false; }

		public void Pause()
		{
			if (!playing || paused) return;
			paused = true;
			pausedAt = Time.unscaledTime;
		}

		public void UnPause()
		{
			if (!paused) return;
			paused = false;
			startedAt += Time.unscaledTime - pausedAt;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer;
	}
}
