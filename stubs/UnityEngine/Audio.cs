// Stands in for Unity's audio: nothing is heard, but a clip has a length and a source plays for it.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float clipLength;
		internal int freq = 44100, chans = 1;
		public float length { get { return clipLength; } }
		public int samples { get { return (int)(clipLength * freq); } }
		public int frequency { get { return freq; } }
		public int channels { get { return chans; } }
		public bool isReadyToPlay { get { return true; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, clipLength = (float)lengthSamples / frequency, freq = frequency, chans = channels };
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return Create(name, lengthSamples, channels, frequency, stream);
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, panLevel = 1f, pan, dopplerLevel = 1f;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume, bypassEffects;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		[NonSerialized] float start = -1f, end = -1f, oneShotEnd = -1f;
		[NonSerialized] AudioClip playing;

		public bool isPlaying
		{
			get { return (playing != null && (loop || Time.time < end)) || Time.time < oneShotEnd; }
		}
		public float time
		{
			get { return playing == null || start < 0f ? 0f : (loop && playing.length > 0f ? (Time.time - start) * Math.Abs(pitch) % playing.length : Math.Min((Time.time - start) * Math.Abs(pitch), playing.length)); }
			set { if (playing != null) { start = Time.time - value / Math.Max(Math.Abs(pitch), 1e-6f); end = start + playing.length / Math.Max(Math.Abs(pitch), 1e-6f); } }
		}
		public void Play() { PlayDelayed(0f); }
		public void Play(ulong delay) { PlayDelayed(delay / 44100f); }
		public void PlayDelayed(float delay)
		{
			playing = clip;
			if (clip == null) return;
			start = Time.time + delay;
			end = start + clip.length / Math.Max(Math.Abs(pitch), 1e-6f);
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c != null) oneShotEnd = Math.Max(oneShotEnd, Time.time + c.length / Math.Max(Math.Abs(pitch), 1e-6f));
		}
		public void Stop() { playing = null; oneShotEnd = -1f; }
		/// <summary>
		/// Pause drops the playing clip, so time reads 0 and a later Play starts from the
		/// beginning; Unity keeps the paused position.
		/// </summary>
		public void Pause() { playing = null; }
		internal AudioClip Sounding { get { return isPlaying ? (playing ?? clip) : null; } }
		internal override void EngineAwake() { if (playOnAwake && isEnabled) Play(); }

		// A new object that plays the clip where it is and goes when the clip ends, as in Unity.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Object.Destroy(go, clip.length);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
