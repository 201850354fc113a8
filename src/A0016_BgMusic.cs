/*
 * Adds a GeneralSoundPlayer in Awake and starts the wind ambience through it at the end of the
 * first frame. Each frame it then restarts any stopped AudioSource that has a clip, which keeps
 * the sounds looping.
 */
using UnityEngine;
using System.Collections;

public class A0016_BgMusic : MonoBehaviour 
{
	
	GameObject myGameObject;
	GeneralSoundPlayer gsp;
	
	void Awake()
	{
		myGameObject = gameObject;
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}
		
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(PlayBgMusic());	
	}
	
	IEnumerator PlayBgMusic()
	{
		yield return new WaitForEndOfFrame();
		gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Vind_ambience"), 1.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This also returns sources on this object itself, and skips sources on inactive children
		// by default.
		foreach(AudioSource  s in myGameObject.GetComponentsInChildren<AudioSource>())
		{
			if(s.clip!=null && !s.isPlaying)
				s.Play();
		}
		
		
	}
	
	
}
