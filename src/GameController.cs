using UnityEngine;

/// <summary>
/// The game's voice and music channels, on one object that outlives scene loads: PlaySound overlaps,
/// PlaySoundInterruptable cuts the interruptable clip before it, StopSound silences both, and gameMusic loops.
/// </summary>
public static class GameController {

	private static GameObject channels;
	private static AudioSource voice;
	private static AudioSource music;
	private static GeneralSoundPlayer sounds;

	private static void Init() {
		if(channels != null)
			return;
		channels = new GameObject("GameController");
		Object.DontDestroyOnLoad(channels);
		sounds = channels.AddComponent<GeneralSoundPlayer>();
		voice = new GameObject("GameVoice").AddComponent<AudioSource>();
		voice.transform.parent = channels.transform;
		voice.playOnAwake = false;
		music = new GameObject("GameMusic").AddComponent<AudioSource>();
		music.transform.parent = channels.transform;
		music.playOnAwake = false;
		music.loop = true;
	}

	public static void PlaySound(AudioClip clip) {
		Init();
		sounds.Play(clip, 1f, 1f);
	}

	public static void PlaySoundInterruptable(AudioClip clip) {
		Init();
		voice.Stop();
		voice.clip = clip;
		voice.Play();
	}

	public static void StopSound() {
		Init();
		voice.Stop();
		foreach(AudioSource s in sounds.GetComponents<AudioSource>())
			s.Stop();
	}

	public static void StopMusic() {
		Init();
		music.Stop();
	}

	public static AudioClip gameMusic {
		set {
			Init();
			music.clip = value;
			music.Play();
		}
	}
}
