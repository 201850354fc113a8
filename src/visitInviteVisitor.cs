/*
 * Runs the door between a closed, knocking state and an open state. EnableMe returns loose objects
 * home, shows the closed-door parts, plays the open sound and a random spoken line, then restarts
 * knocking after half a second. Clicking the door once the main script's intro is over spawns a
 * character, plays the knock animation and calls DissableMe. DissableMe hides the door, makes the
 * loose objects interactive and stops the knocking. Update counts waitBeforeKnock down, then
 * knocks about every 1.5 seconds while open is false.
 */
using UnityEngine;
using System;

public class VisitInviteVisitor : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	private VisitRiggidBodySpawner vrbs;
	private GeneralSoundPlayer gsp;
	
	/// <summary>
	/// False means the door is showing and knocking; true means it has been opened and knocking
	/// stops.
	/// </summary>
	private bool open;
	private GameObject door;
	
	private AudioClip openDoor;
	private AudioClip closedoor;
	private AudioClip knockDoor;
	private float knockTimer;
	/// <summary>
	/// The first knock comes 3 seconds after the scene starts. EnableMe and DissableMe shorten this
	/// to 0.5 seconds.
	/// </summary>
	private float waitBeforeKnock = 3F;
	
	private VisitLooseObjectManager vlom;
	
	private GeneralSoundPlayer gsp2;
	
	void Start () {
		
		myGameObject = gameObject;
		myTransform = transform;
		gsp = myGameObject.AddComponent<GeneralSoundPlayer>();
		
		vrbs = GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>();
		door = myTransform.FindChild("CloseDoor").gameObject;
		
		openDoor = Resources.Load("Sounds/door-open") as AudioClip;
		closedoor = Resources.Load("Sounds/door-close") as AudioClip;
		knockDoor = Resources.Load("Sounds/door-knock") as AudioClip;
		
		SetAllRenderersTo(true); //togle
		SetAllCollidersTo(true); //togle
		
		vlom = GameObject.Find("LooseObjects").GetComponent<VisitLooseObjectManager>();
		gsp2 = myGameObject.AddComponent<GeneralSoundPlayer>();
				
	}
	
	/// <summary>
	/// Children whose name contains "Open" get the inverse value. Passing true shows the closed
	/// door and hides the open parts.
	/// </summary>
	void SetAllRenderersTo(bool boolean){
		Renderer[] rends = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rends){
			if(r.gameObject.name.Contains("Open")){
				r.enabled = !boolean;
			}else{
				r.enabled = boolean;
			}
		}
	}
	
	void SetAllCollidersTo(bool boolean){
		Collider[] cols = myGameObject.GetComponentsInChildren<Collider>();
		foreach(Collider c in cols){
			c.enabled = boolean;
		}
	}
	
	public void EnableMe(){
		// This stops and clears the spawner's audio sources so visitor sounds do not carry into
		// the next round.
		AudioSource[] asrcs = vrbs.gameObject.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource asrc in asrcs){
			asrc.Stop();
			asrc.clip = null;
		}
		
		vlom.ReturnLooseObjectsToOriginalPosition();
		
		waitBeforeKnock = 0.5F;
		//play open sound.
		gsp.Play(openDoor, 1, 1);
		
		SetAllRenderersTo(true); //togle
		SetAllCollidersTo(true); //togle
		
		open = false;
		
		// Random.Range(1, 3) on ints yields 1 or 2, so each line has even odds.
		if(UnityEngine.Random.Range(1, 3) == 1){
			AudioClip ac = Localizer.GetSound("011_00_1");
			Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(ac);
			StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong(ac));
		}else{
			AudioClip ac = Localizer.GetSound("011_00_2");
			Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(ac);
			StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong(ac));
		}
		
	}
	
	public void DissableMe(){
		
		AudioSource[] asrcs = myGameObject.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource asrc in asrcs){
			asrc.Stop();
			asrc.clip = null;
		}
		
		vlom.SetAllLooseObjectsToInteractive();
		
		waitBeforeKnock = 0.5F;
		//play close sound.
		gsp.Play(closedoor, 1, 1);
		
		SetAllRenderersTo(false); //togle
		SetAllCollidersTo(false); //togle
		
		open = true;
	}
	
	void PlayKnockAnimation(){
		
		door.animation.clip.wrapMode = WrapMode.Default;
		door.animation.Play();
		
	}
	
	void Update () {
		
		//sometimes just play some knocking and sounds
		if(Input.GetMouseButton(0)&& Camera.main.gameObject.GetComponent<VisitMain>().intro == false){
		
    		RaycastHit[] hits;
    		hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000F);
			
		    foreach(RaycastHit h in hits){
		        // IsChildOf is also true for the door's own transform. Because DissableMe disables
		        // the colliders, later frames' rays stop hitting the door while it is open.
		        if(h.collider.transform.IsChildOf(myTransform)){
					vrbs.SpawnCharacterDeppendingOnLevel();
					PlayKnockAnimation();
					DissableMe();
		        }
		    }
		}
		
		
		if(open == false){
		
			// Example: after EnableMe, 0.5 seconds pass first. knockTimer then has to drop below
			// zero, so a knock plays and the timer resets to 1.5 seconds between knocks.
			if(waitBeforeKnock < 0){
			
				if(knockTimer < 0){
					
					PlayKnockAnimation();
					//play knockDoor;
					gsp.Play(knockDoor, 0.8F, UnityEngine.Random.Range(0.9F, 1.1F));
					
					knockTimer = 1.5F;
					
				}else{
					
					knockTimer -= Time.deltaTime;
					
				}
			
			}else{
					
					waitBeforeKnock -= Time.deltaTime;
					
			}
		}
	}
}
