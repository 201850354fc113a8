using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClockSounds : MonoBehaviour {

	private GameObject myGameObject;

	GeneralSoundPlayer gsp;


	// Use this for initialization
	void Awake () {
		myGameObject = gameObject;

		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	
	}
	
	void Start () {

	}

	public void StartClock()
	{
		StartCoroutine(PlayClock());
	}

	/// <summary>
	/// Stops and clears all sources first, then waits a frame before playing, so Update does not
	/// restart an old clip.
	/// </summary>
	private IEnumerator PlayClock()
	{
		StopClock();
		yield return new WaitForEndOfFrame();
		gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/Clock_sleep"), 1f, 1f);
	}

	/**
	 * Kind of lazy way to do it, have to find
	 * the audio sources attached to the clock,
	 * and then stop them from playing
	 */
	public void StopClock()
	{
		foreach(AudioSource ad in myGameObject.GetComponentsInChildren<AudioSource>())
		{
			ad.Stop ();
			// Clearing the clip keeps Update from playing the source again.
			ad.clip = null;
		}
	}

	// Update is called once per frame
	void Update () {
		// Supposedly restart clock whenever it ends
		foreach(AudioSource ad in myGameObject.GetComponentsInChildren<AudioSource>())
		{
			// Any child source that still has a clip and has stopped is played again, which loops
			// the sound.
			if(ad.clip!=null && !ad.isPlaying)
			{
				ad.Play();
			}
		}
	}
}
