/*
 * Gives each continuous sound its own AudioSource on this object so several can play at once,
 * started and stopped by button index. One-shot sounds are played through GeneralSoundPlayer in a
 * fixed melody order.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip[] sounds;
	public AudioClip[] continuousSounds;

	private GeneralSoundPlayer generalSoundPlayerScript;
	/// <summary>
	/// Values index into sounds; the highest is 5, so sounds needs at least six clips.
	/// </summary>
	int[] melody = {0, 1, 2, 1, 3, 4, 2, 3, 1, 5, 3, 0, 5, 1, 2};

	int currentSound = 0;

	AudioSource[] audioSourceArray;

	// Use this for initialization
	void Start () {
		generalSoundPlayerScript = GameObject.Find("Main Camera").GetComponent<GeneralSoundPlayer>();

		audioSourceArray = new AudioSource[continuousSounds.Length];
		for(int i = 0; i < continuousSounds.Length; i++) {
			AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();
			newAudioSource.clip = continuousSounds[i];
			audioSourceArray[i] = newAudioSource;
		}
	}
	
	public void playSound(float _pitch = 1f)
	{
		generalSoundPlayerScript.Play(sounds[melody[currentSound]], 1f, _pitch); 
		// Wraps after 15 notes, so the sixteenth call plays melody[0] again.
		currentSound += 1; if(currentSound >= melody.Length) { currentSound = 0; }
	}

	public void PlayContinuousSound(int _index) {
		// An index at or beyond the number of continuous sounds does nothing, so a button without
		// a sound stays silent.
		if(_index < continuousSounds.Length) {
			audioSourceArray[_index].Play();
		}
	}

	public void StopContinuousSound(int _index) {
		if(_index < continuousSounds.Length) {
			audioSourceArray[_index].Stop();
		}
	}
}
