/*
 * Shows the invitation letter scene: when shown, the letter's narration plays, then Annika and
 * Tommy react. Touching the letter replays the narration through the same AudioSource.
 */
using UnityEngine;
using System.Collections;

public class Bday_Intro : MonoBehaviour {
	
	public GameObject letter;
	public Character tommy;
	public Character annika;
	
	private Bday_Characters characters;
	
	private AudioClip readLetter;
	private AudioClip annikaOh;
	private AudioClip tommyOh;
	// Use this for initialization
	void Start () {
		characters = GameObject.Find("Characters").GetComponent<Bday_Characters>();
		readLetter = Localizer.GetSound("012_00");
		annikaOh = Guttural.GetGuttural("UnlocalizedSounds/Annika/Oooh_0", false);
		tommyOh = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Oooh", false);
		letter.renderer.material.mainTexture = Localizer.GetTexture("PippiBday_Invitation");
		audio.clip = readLetter;
		TouchManager.Instance.BeganTouchEvent += OnTouch;
	}
	
	
	public void OnTouch(GenericTouch[] genericTouches) {
		foreach(GenericTouch touch in genericTouches) {
			GameObject objHit = RaycastMagic.Instance.RaycastScene(touch);
			if(touch.phase == TouchPhase.Began) {
				if(objHit == letter) {
					audio.Play();
				}
			}
		}
	}
	
	public void ShowIntro(bool show) {
		for(int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActiveRecursively(show);
		}
		characters.ShowTommyAndAnnika(show);
		
		if(show) {
			// Started and stopped by name, because StopCoroutine with a string only stops
			// coroutines that were started with that string; hiding also cuts off the narration.
			StartCoroutine("ReadLetterRoutine");
		} else {
			StopCoroutine("ReadLetterRoutine");
			audio.Stop();
		}
	}
	
	public IEnumerator ReadLetterRoutine() {
		audio.Play();
		// Waits the full length of the narration clip before Annika speaks; Tommy follows 0.2 s
		// later.
		yield return new WaitForSeconds(readLetter.length);
		annika.Talk(annikaOh);	
		yield return new WaitForSeconds(0.2f);
	    tommy.Talk(tommyOh);
	}
	
	void OnDestroy() {
		TouchManager.Instance.BeganTouchEvent -= OnTouch;
	}
}
