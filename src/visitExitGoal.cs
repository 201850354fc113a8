/*
 * Reacts to visitors leaving this trigger. When a character's root object exits, it is destroyed
 * and removed from the spawner's live list. Once that list is empty, the saved level moves to the
 * spawner's next level and the door is re-enabled. Each exit then plays a laugh and starts
 * coroutines that make the scene's characters react after a random delay, speak a random clip and
 * fall back to one of three idle animations. Start must have found the spawner and added the sound
 * player before any exit fires.
 */
using UnityEngine;
using System.Collections;

public class VisitExitGoal : MonoBehaviour {
	
	private VisitRiggidBodySpawner vrbs;
	private GeneralSoundPlayer gsp;
	
	void Start () {
		vrbs = GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>();
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}
	
	void Update () {
		
	}
	
	void OnTriggerExit(Collider other){
		// The root object is checked, so a collider on any child of a character counts. Roots
		// whose name contains "Adolf" take the second branch, which has no per-character clip.
		if(other.transform.root.gameObject.GetComponent<VisitRigidBoddyCharacter>() != null ){
			Destroy(other.transform.root.gameObject);
			// Destroy only takes effect at the end of the frame, so the root is still usable here
			// and on the clip lookup below.
			vrbs.RemoveObject(other.transform.root.gameObject);
			// An empty live list means the last visitor has left, which ends this round.
			if(vrbs.liveObjects.Count == 0){
				
				//Add one to the level
				Camera.main.gameObject.GetComponent<VisitMain>().AddLevelToCurrentLevel(vrbs.nextLevel);
				GameObject.Find("BangingDoor").GetComponent<VisitInviteVisitor>().EnableMe();
				
			}
			
			AudioClip myClip = other.transform.root.gameObject.GetComponent<VisitRigidBoddyCharacter>().myClip;
			if(myClip != null){
                gsp.Play(myClip, 1, 1);
			}
			
			MakeCharactersHappy();
			
		}else if(other.transform.root.gameObject.name.Contains("Adolf")){
			Destroy(other.transform.root.gameObject);
			Debug.Log(other.gameObject.name);
			vrbs.RemoveObject(other.transform.root.gameObject);
			
			if(vrbs.liveObjects.Count == 0){
				
				//Add one to the level
				Camera.main.gameObject.GetComponent<VisitMain>().AddLevelToCurrentLevel(vrbs.nextLevel);
				GameObject.Find("BangingDoor").GetComponent<VisitInviteVisitor>().EnableMe();
				
			}
			
			MakeCharactersHappy();
		}
		
		
	}
	
	void MakeCharactersHappy(){
		//laugh and be happy
        gsp.Play(Resources.Load("Sounds/Laugh") as AudioClip, 0.85f, Random.Range(0.90F, 1F));
		// Pippi jumps only while visitors remain. After the last one leaves, only Annika and Tommy
		// react.
		if(vrbs.liveObjects.Count != 0){
			StartCoroutine(PlayAnimationAndSound(GameObject.Find("Characters").transform.FindChild("Pippi").FindChild("Body").gameObject, "HappyJump", "Pippi"));
		}
		StartCoroutine(PlayAnimationAndSound(GameObject.Find("Characters").transform.FindChild("Annika").FindChild("Body").gameObject, "Happy", "Annika"));
		StartCoroutine(PlayAnimationAndSound(GameObject.Find("Characters").transform.FindChild("Tommy").FindChild("Body").gameObject, "Happy", "Tommy"));
	}
	
	/// <summary>
	/// The random 0.3 to 1 second wait staggers the characters so they do not react in unison.
	/// </summary>
	IEnumerator PlayAnimationAndSound(GameObject g, string anim, string name){
		float rand = Random.Range(0.3F, 1F);
		yield return new WaitForSeconds(rand);
		// If the animation is still playing from an earlier exit, it is not restarted and no voice
		// plays. The wait and idle switch below still run.
		if(!g.animation.IsPlaying(anim)){
            g.animation.Rewind();
            g.animation.Stop();
			g.animation.Play(anim);
			
			if(name.Contains("Pippi")){
				// Random.Range with int arguments excludes the maximum, so this gives 0 or 1.
				// Tommy's Range(0,3) gives 0, 1 or 2.
				int pick =  Random.Range(0,2);
                if (pick == 0)
                {
                    Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(Guttural.GetGuttural("PIPPI_Hurra_0", false) as AudioClip);
                }
                else
                {
                    Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(Guttural.GetGuttural("PIPPI_Hurra_1", false) as AudioClip);
				}
				
			}else if(name.Contains("Annika")){
				int pick =  Random.Range(0,2);
				if(pick == 0){
                    gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Wow_0", false) as AudioClip, 1F, 1F);
				}else{
                    gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Annika/Wow_1", false) as AudioClip, 1F, 1F);
				}
				
			}else{
				int pick =  Random.Range(0,3);
				if(pick == 0){
                    gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_0", false) as AudioClip, 1F, 1F);
				}else if(pick == 1){
                    gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_1", false) as AudioClip, 1F, 1F);
				}else{
					gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_2", false) as AudioClip, 1F, 1F);
				}
				
			}
		}
		
		// This waits for the length of the component's default clip, which is not necessarily the
		// clip named by anim.
		yield return new WaitForSeconds(g.animation.clip.length);
		g.transform.FindChild("Head").FindChild("Mouth").GetComponent<exSpriteAnimation>().Stop();
		
		//back to idle animation.
        g.animation.Stop();
		
		// One of three idle animations is picked with even odds.
		int r = Random.Range(0,3);
		
		if(r == 0){
			g.animation.Play("Idle1");
		}else if( r == 1){
			g.animation.Play("Idle4");
		}else{
			g.animation.Play("Idle5");
		}
	}
}
