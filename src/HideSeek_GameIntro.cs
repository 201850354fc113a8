/*
 * Plays the count-to-ten intro for hide and seek in "Room7_Attic1". Pippi speaks, the screen fades
 * out, and the numbers 1 to 10 are shown and spoken. The object then sends PrepareGame, fades in,
 * sends StartGame and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class HideSeek_GameIntro : MonoBehaviour
{
	private exSpriteFont spriteFont;
	
	private int count = 0;
	private float passedTime = 0f;
	private bool introStarted = false;
	
	void Start ()
	{
		spriteFont = GetComponent<exSpriteFont>();
		spriteFont.renderer.enabled = false;
		collider.enabled = false;
		
		// Either Start or OnLevelWasLoaded can begin the intro. introStarted is set before the
		// routine's first yield, which stops the other from starting it a second time, and any
		// level load after that destroys the running intro.
		if(Application.loadedLevelName == "Room7_Attic1")
		{		
			StartCoroutine( IntroRoutine() );
		}
	}
	
	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "Room7_Attic1" && !introStarted)
		{		
			StartCoroutine("IntroRoutine");
		}
		else if(introStarted)
		{
			StopCoroutine("IntroRoutine");	
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Keeps the counter one unit in front of the camera, moves it up by one until it reaches 10,
	/// and plays that number's clip, cutting off any number still being spoken. The high render
	/// queue makes the text draw after most other geometry.
	/// </summary>
	private void CountUp()
	{
		transform.position = Camera.main.transform.position + new Vector3(0, 0, 1f);
		if(count < 10)
		{
			count++;
			spriteFont.text = count.ToString();
			
			AudioClip clip = Localizer.GetSound("024_" + count.ToString());
			
			audio.Stop();
			audio.clip = clip;
			audio.Play();

		}
		
		spriteFont.renderer.material.renderQueue = 32000;
	}
	
	public IEnumerator IntroRoutine()
	{
		spriteFont.renderCamera = Camera.main;
		
		introStarted = true;
		
		GameTrigger gameTrigger = null;
		
		yield return new WaitForSeconds(0.1f);
		if(Application.loadedLevelName == "Room7_Attic1")
		{
			gameTrigger = GameObject.Find("GameTriggerHideSeek").GetComponentInChildren<GameTrigger>();
		}
		
		PippiCharacter pippi         = GameObject.Find("Pippi").GetComponent<PippiCharacter>();
		
		// A different intro line plays on the first play of each day; the stored day stamp is then
		// updated, so later plays that day get the usual line.
		int lastTimePlayed = PlayerPrefs.GetInt("VV_HIDESEEK_LastDayPlayed");
		int today = Settings.GetTodaysDateStamp();
		AudioClip pippiIntro = Localizer.GetSound("016_00");
		
		if(lastTimePlayed != today)
		{
			pippiIntro = Localizer.GetSound("016_01");
			PlayerPrefs.SetInt("VV_HIDESEEK_LastDayPlayed", today);
		}
			
		pippi.Comment(pippiIntro);
		
		while(pippi.IsCommenting())
		{
			yield return null;
		}

		Fade.Instance.FadeOut();
		
		yield return new WaitForSeconds(Settings.fadeOutTime);
		if(gameTrigger != null)
		{
			gameTrigger.Hide(true);
		}
		spriteFont.renderer.enabled = true;
		collider.enabled = true;
		float countTime  = 0f;		
		float nextCountTime = 2f;
		
		// The count moves on every two seconds by itself, or at once on a click, which also sets
		// the next automatic step to two seconds after that click.
		while(count < 10)
		{
			if(countTime > nextCountTime)
			{
				CountUp();
				nextCountTime += 2f;
			}
			else if(Input.GetMouseButtonDown(0))
			{
				CountUp();
				nextCountTime = countTime + 2f;
			}
			
			yield return null;
			countTime += Time.deltaTime;
		}
		
		while(audio.isPlaying)
		{
			yield return null;		
		}
		
		yield return new WaitForSeconds(0.5f);
		AudioClip pippiFinishedCounting = Localizer.GetSound("016_03_1");
		audio.clip = pippiFinishedCounting;
		audio.Play();
		
		while(audio.isPlaying)
		{
			yield return null;		
		}		
		
		// The message goes to this object and its parents; the fade-in happens between PrepareGame
		// and StartGame.
		SendMessageUpwards("PrepareGame");
		renderer.enabled = false;
		
		Fade.Instance.FadeIn();
		
		yield return new WaitForSeconds(Settings.fadeInTime);
		
		SendMessageUpwards("StartGame");
		
		while(audio.isPlaying)
		{
			yield return null;		
		}	
		
		Destroy(gameObject);
	}
}
