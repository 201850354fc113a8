/*
 * Exposes public slots for a music clip, a base sound and three extra sound clips, which can be
 * assigned on this component in Unity's inspector.
 */
using UnityEngine;

public class A0016_Audience : MonoBehaviour {

	public AudioClip music;
	public AudioClip baseSound;
	public AudioClip extraSound_1;
	public AudioClip extraSound_2;
	public AudioClip extraSound_3;
	Transform musicChannel;
	Transform channel_1;
	Transform channel_2;
	Transform channel_3;
	
	void Start () {
	
	}
	
	public void PlayMusic(bool play){
	
	}
	
	public void Play_Extra(bool play,int nr){
	
	}
	
	public void PlayBaseSound(bool play){
	
	}
	
	public void StopAllExtra(){
	
	}


}
