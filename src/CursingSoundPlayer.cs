/*
 * Plays two clips back to back on a borrowed AudioSource, with wordPause seconds between them.
 * setAudioSource must be called before PlayClips, which uses the source directly.
 */
using UnityEngine;
using System.Collections;

public class CursingSoundPlayer : MonoBehaviour {
	
	public AudioSource audioSource;
	public AudioClip ac1;
	public AudioClip ac2;
	public float wordPause;
	
	public void PlayClips(AudioClip _ac1, AudioClip _ac2)
	{
		ac1 = _ac1;
		ac2 = _ac2;
		
		audioSource.clip = ac1;
		audioSource.Play();
	}
	
	void Update()
	{
		// This fires on every frame after ac1 ends until the clip is swapped, so several
		// StartNextClip coroutines can start; the clip check inside lets only the first one switch
		// to ac2.
		if(audioSource.clip == ac1 && !audioSource.isPlaying)
		{
			StartCoroutine(StartNextClip());
		}
	}
	
	public void setAudioSource(AudioSource _audioSource)
	{
		audioSource = _audioSource;
	}
	
	public float GetCurrentLength()
	{
		if(ac1==null||ac2==null) return 0.0f;
		
		// wordPause stays 0 unless set, since CursingSoundManager adds this component in code;
		// with 1.2 s and 0.8 s clips the result is 2.0 s.
		return ac1.length+wordPause+ac2.length;
	}
	
	public bool IsPlaying()
	{
		bool myReturn = false;
		
		if(audioSource!=null) myReturn = audioSource.isPlaying;
		
		return myReturn;
	}
	
	IEnumerator StartNextClip()
	{
		yield return new WaitForSeconds(wordPause);
		
		if(audioSource.clip==ac1)
		{
			audioSource.clip = ac2;
			audioSource.Play();
		}
	}
}
