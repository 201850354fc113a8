/*
 * Plays one of four localized voice lines on this object's AudioSource and exposes itself as
 * instance from Awake.
 */
using UnityEngine;

public class Pancake_PippiSpeak : MonoBehaviour {
	
	public static Pancake_PippiSpeak instance;
	
	private AudioClip[] pippiLines;
	
	/// <summary>
	/// Set by the line that last started; it decides whether a new line or StopPippi may cut that
	/// line off.
	/// </summary>
	private bool allowInterruptionOfCurrentPlayingSound;
	
	void Awake() {
		instance = this;
		
		LoadSounds();
	}
	
	private void LoadSounds() {
		pippiLines = new AudioClip[4];
		pippiLines[0] = Localizer.GetSound("008_00");
		pippiLines[1] = Localizer.GetSound("008_01");
		pippiLines[2] = Localizer.GetSound("008_02");
		pippiLines[3] = Localizer.GetSound("008_03");
	}
	
	public float PlayPippiSound(PancakeSound sound, bool allowInterruption) {
		if (audio.isPlaying && !allowInterruptionOfCurrentPlayingSound) {
			// A return of 0 means the request was refused. Otherwise the clip length in seconds
			// comes back, so callers can time what follows.
			return 0;	
		}
		
		// The enum value is used as the index, so it must be 0 to 3.
		int index = (int) sound;
		allowInterruptionOfCurrentPlayingSound = allowInterruption;
		audio.Stop();
		audio.clip = pippiLines[index];
		audio.Play();
		
		return pippiLines[index].length;
	}
	
	public void StopPippi() {
		if (audio.isPlaying && allowInterruptionOfCurrentPlayingSound) {
			audio.Stop();
		}
	}
}
