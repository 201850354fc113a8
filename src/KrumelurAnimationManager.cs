/*
 * Plays eating and happy animations with matching sounds for Tommy, Annika and Pippi.
 * PlayEatingAnimation picks the character by whether the name contains Tommy or Annika, with Pippi
 * as the fallback. The chosen one plays a random eating clip while the others play Happy. For
 * Tommy or Annika, PlayHappyAnimationAfterThis waits one second, starts the endless HappyForEver
 * loop and plays a laugh; for Pippi, sounds in KrumelurMain are silenced and her animation stops
 * at 90 percent of its clip length.
 */
using UnityEngine;
using System.Collections;

public class KrumelurAnimationManager : MonoBehaviour {

	public GameObject tommyBody;
	public GameObject annikaBody;
	public GameObject pippiBody;
	
	GeneralSoundPlayer gsp;

	void Awake(){
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}

	void Update(){
	
	}
	
	IEnumerator PlayHappyAnimationAfterThis(GameObject g){
		yield return new WaitForSeconds(1);
		StartCoroutine(HappyForEver(g));
		
		// The character is found from the body's parent name.
		if(g.transform.parent.gameObject.name.Contains("Tommy")){
			// 0 to 5, so 4 and 5 both play Skratt_4.
			int pick  = Random.Range (0,6);
			if(pick == 0){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_0", false), 1f, 1);
			}else if(pick == 1){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_1", false), 1f, 1);
			}else if(pick == 2){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_2", false), 1f, 1);
			}else if(pick == 3){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_3", false), 1f, 1);
			}else{
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_4", false), 1f, 1);
			}
		}else if(g.transform.parent.gameObject.name.Contains("Annika")){
			gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_0", false), 1, 1);
		}
	}
	
	IEnumerator HappyForEver(GameObject g){
		g.animation.Play("Happy");
		// Waits for the length of the Animation's default clip, then restarts itself with no exit
		// condition.
		yield return new WaitForSeconds(g.animation.clip.length);
		StartCoroutine(HappyForEver(g));
	}
	
	public void PlayEatingAnimation(string s){
		if(s.Contains("Tommy")){
			// Integer Range gives Eating1 to Eating3.
			tommyBody.animation.Play("Eating"+(Random.Range(1,4)));
			StartCoroutine(PlayHappyAnimationAfterThis(tommyBody));
			annikaBody.animation.Play("Happy");
			
			int rand = Random.Range(0, 5);
			
			if(rand == 0){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_0", false), 1, 1);
			}else if(rand == 1){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_1", false), 1, 1);
			}else if(rand == 2){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_2", false), 1, 1);
			}else if(rand == 3){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_3", false), 1, 1);
			}else{
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_4", false), 1, 1);
			}
			
		}else if(s.Contains("Annika")){
			annikaBody.animation.Play("Eating"+(Random.Range(1,4)));
			StartCoroutine(PlayHappyAnimationAfterThis(annikaBody));
			tommyBody.animation.Play("Happy");
			
			// 0 to 6, each mapped to one smack clip.
			int rand = Random.Range (0, 7);
			
			if(rand == 0){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_0", false), 1, 1);
			}else if(rand == 1){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_2", false), 1, 1);
			}else if(rand == 2){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_3", false), 1, 1);
			}else if(rand == 3){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_4", false), 1, 1);
			}else if(rand == 4){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_5", false), 1, 1);
			}else if(rand == 5){
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_6", false), 1, 1);
			}else{
				gsp.Play (Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_7", false), 1, 1);
			}
		}else{
			Camera.main.gameObject.GetComponent<KrumelurMain>().KillSounds();
			pippiBody.animation.Play("Eating"+(Random.Range(1,4)));
			gsp.Play (Guttural.GetGuttural("PIPPI_Smask_0", false), 1f, 1);
			tommyBody.animation.Play("Happy");
			annikaBody.animation.Play("Happy");
			StartCoroutine(StopThisAnimationAfterItsDone(pippiBody));
		}
	}
	
	IEnumerator StopThisAnimationAfterItsDone(GameObject g){
		// Waits for 90 percent of the default clip, then stops it.
		yield return new WaitForSeconds(pippiBody.animation.clip.length*.9f);
		pippiBody.animation.Stop();
	}
}
