/*
 * Plays the intro voice line once through a GeneralSoundPlayer added in Awake, running Pippi's
 * mouth speaking animation for the clip's length. Stop silences every AudioSource on this object
 * and its children and clears its clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JamIntroTalk: MonoBehaviour {
	private GeneralSoundPlayer gsp;
	private exSpriteAnimation exa;

	private void Awake()
	{
		gsp= gameObject.AddComponent<GeneralSoundPlayer>();
	}   
	private void Start()
	{
		StartCoroutine(PlayIntro());
	}
	
	IEnumerator PlayIntro()
	{
		yield return new WaitForEndOfFrame();
		AudioClip ac=Localizer.GetSound("018_00");
		gsp.Play(ac,1,1);
		exa=GameObject.Find("Pippi").transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject.GetComponent<exSpriteAnimation>();
		exa.Play("SpeakSprite");
		yield return new WaitForSeconds(ac.length);
		exa.Stop();
	}
	
	public void Stop()
	{
		foreach(AudioSource a in gameObject.GetComponentsInChildren<AudioSource>())
		{
			a.Stop();
			a.clip=null;
		}
	}

	private void Update()
	{
	}
	
}
