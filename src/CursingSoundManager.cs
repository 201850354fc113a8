/*
 * Plays a pair of clips through a fresh CursingSoundPlayer object and drives Pippi's body and
 * mouth animation from that player's state. PlaySounds replaces any earlier player. Update watches
 * the player: when sound starts it stops the Starter intro and plays Speak, and when sound stops
 * it resets the mouth.
 */
using UnityEngine;

public class CursingSoundManager : MonoBehaviour 
{
	private AudioSource audioSource;
	private bool startToAnimate = false;
	private GameObject cursingSoundPlayer;
	
	private Animation pippiBody;
	private exSpriteAnimation pippiMouth;
	private Starter starterScript = null;

	void Start () 
	{
		audioSource = gameObject.AddComponent<AudioSource>();
		
		pippiBody = GameObject.Find("Pippi/Body").GetComponent<Animation>();
		pippiMouth = GameObject.Find("Pippi/Body/Head/Mouth").GetComponent<exSpriteAnimation>();
		
		starterScript = GameObject.Find("Starter").GetComponent<Starter>();
	}
	
	void Update () 
	{
		// animate mouth only when the sound is playing
		if(cursingSoundPlayer!=null)
		{
			// check if it has started to play
			if(cursingSoundPlayer.GetComponent<CursingSoundPlayer>().IsPlaying())
			{
				// startToAnimate latches, so StopIntro and Play("Speak") run once when playback
				// begins rather than on every frame.
				if(startToAnimate == false)
				{
					starterScript.StopIntro();
					startToAnimate = true;
					pippiBody.Play("Speak");
				}
			}
			// check if it has played all sentences
			else
			{
				if(startToAnimate == true)
				{
					startToAnimate = false;
					pippiMouth.Stop();
					pippiMouth.SetDefaultSprite();
				}
			}
		}
	}
	
	public float GetCurrentLength()
	{
		// Before the first PlaySounds call there is no player, so the length reads as zero.
		if(cursingSoundPlayer==null) return 0.0f;
		
		return cursingSoundPlayer.GetComponent<CursingSoundPlayer>().GetCurrentLength();
	}
	
	public void PlaySounds(AudioClip _ac1, AudioClip _ac2)
	{	
		// Only the player object is destroyed; the AudioSource it used stays on this object and is
		// handed to the next player.
		if(cursingSoundPlayer!=null) Destroy(cursingSoundPlayer);
		
		cursingSoundPlayer = new GameObject("cursingSoundPlayer");
		cursingSoundPlayer.AddComponent<CursingSoundPlayer>();
		cursingSoundPlayer.GetComponent<CursingSoundPlayer>().setAudioSource(audioSource);
		cursingSoundPlayer.GetComponent<CursingSoundPlayer>().PlayClips( _ac1, _ac2 );
	}
}
