using UnityEngine;

/// <summary>
/// Plays clips on a pool of numberOfSources AudioSources on its own GameObject, each on a free source, so
/// that sounds overlap.
/// </summary>
public class GeneralSoundPlayer : MonoBehaviour {

	public int numberOfSources = 8;
	private int next;

	// The sources are there before the first clip, for callers that gather them.
	private void Start() {
		AddSources();
	}

	private void AddSources() {
		for(int i = GetComponents<AudioSource>().Length; i < numberOfSources; i++) {
			AudioSource added = gameObject.AddComponent<AudioSource>();
			added.playOnAwake = false;
		}
	}

	/// <summary>
	/// Returns the clip's length, or 0 for no clip.
	/// </summary>
	public float Play(AudioClip clip, float volume, float pitch) {
		if(clip == null)
			return 0f;
		AddSources();
		AudioSource[] sources = GetComponents<AudioSource>();
		AudioSource source = System.Array.Find(sources, s => !s.isPlaying);
		if(source == null) {
			// All busy: the one used longest ago is cut.
			source = sources[next % sources.Length];
			next++;
		}
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = false;
		source.Play();
		return clip.length;
	}
}
