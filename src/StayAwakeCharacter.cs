/*
 * Drives one character object: while it is awake, a countdown opens short windows in which Z
 * objects are spawned as its children, and the number of Zs under its "ZSvikt" child sets a level
 * from 0 to 4 that picks body and eye animations. Other scripts call IncreaseZClick and
 * IncreaseSleepLevelProgress. When progress reaches four while four Zs are flagged isInTop, those
 * Zs and this character are unparented, and the next SleepLevelLogic pass treats that as falling
 * asleep. Asleep, it stops spawning, clears its Zs, plays a one-off line and loops random clips.
 * Each frame, spawn timings are rescaled from StayAwakeMain's game clock and Z lifetime history.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StayAwakeCharacter : MonoBehaviour {
	
	private GameObject			myGameObject;
	private Transform			myTransform;
	/// <summary>
	/// Number of IncreaseSleepLevelProgress calls that make up one step; at this count progress
	/// wraps to 0 and the isInTop check runs.
	/// </summary>
	private int					maximumSleepLevelProgress = 4;
	private GameObject			zPrefab;
	private AudioSource 		audioSource;

	public int 					zClicks;
	public float 				timeBeforeZ;

	/// <summary>
	/// Each character has a triple of live countdowns. Timer is the wait before a spawn window
	/// opens, Relay is how long the window stays open, and Frequenzy is the gap between spawns
	/// inside it. The starting Timer values of 5, 10, 15 and 20 only delay each character's first
	/// window, because later resets use the *Time fields.
	/// </summary>
	private float annikaStreamTimer					= 5.0f;
	private float annikaStreamRelay					= 2.0f;
	private float annikaStreamFrequenzy				= 1.8f;
	
	private float tommyStreamTimer					= 10.0f;
	private float tommyStreamRelay					= 2.0f;
	private float tommyStreamFrequenzy				= 1.8f;
	
	private float pippiStreamTimer					= 15.0f;
	private float pippiStreamRelay					= 2.0f;
	private float pippiStreamFrequenzy				= 1.8f;
	
	private float herrNilssonStreamTimer			= 20.0f;
	private float herrNilssonStreamRelay			= 2.0f;
	private float herrNilssonStreamFrequenzy		= 1.8f;
	
	/// <summary>
	/// Reset values for the live countdowns. SleepLevelMetaLogic rewrites the StreamTime values
	/// every frame and ArangeFrequenzyIfPlayerIsQuick rewrites the FrequenzyTime values, so a
	/// changed value only takes effect at the next reset.
	/// </summary>
	private float annikaStreamTime					= 5.0f;
	private float annikaStreamRelayTime				= 2.0f;
	private float annikaStreamFrequenzyTime			= 1.8f;
	
	private float tommyStreamTime					= 5.0f;
	private float tommyStreamRelayTime				= 2.0f;
	private float tommyStreamFrequenzyTime			= 1.8f;
	
	private float pippiStreamTime					= 5.0f;
	private float pippiStreamRelayTime				= 2.0f;
	private float pippiStreamFrequenzyTime			= 1.8f;
	
	private float herrNilssonStreamTime				= 5.0f;
	private float herrNilssonStreamRelayTime		= 2.0f;
	private float herrNilssonStreamFrequenzyTime	= 1.8f;
	
	private CharacterTimer 		ct;
	private string 				currentAnimation 	= string.Empty;
	private string 				lastAnimation 		= string.Empty;
	public 	 int 				sleepLevelProgress 	= 0;
	private	 int				sleepLevel 			= 0;

	/// <summary>
	/// Divisor for the game clock in SleepLevelMetaLogic. A clock of 6 gives (12-6)/12 = 0.5 of the
	/// base wait.
	/// </summary>
	private float		   		timeRelay			= 12;
	
	private GameObject 			zSvikt;
	
	private GameObject 			animationObject;
	private bool aSleep;
	
	private GeneralSoundPlayer 	gsp;
	
	// Use this for initialization
	void Awake() 
	{
		// Adding this in Awake makes gsp exist before any Start or Update runs. PlaySleepingSounds
		// plays through it.
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}
	
	// Use this for initialization
	void Start () 
	{
		myGameObject = this.gameObject;
		myTransform	 = this.transform;
		zPrefab		 = Camera.main.gameObject.GetComponent<StayAwakeMain>().zPrefab;
		
		animationObject = myTransform.FindChild("Animation").gameObject;
		
		// AddZSvikt must run before SleepLevelLogic, which looks up the "ZSvikt" child by name.
		AddZSvikt();

		// Captures the base times before SleepLevelMetaLogic starts overwriting the StreamTime and
		// FrequenzyTime fields in Update.
		SetupStreamTimers();

		
		SleepLevelLogic();
		// Hides the ZBOX renderer only after AddZSvikt has already read its bounds.
		SetupComponents();
	}

	/// <summary>
	/// Snapshot of the starting StreamTime and FrequenzyTime values. The scaling always multiplies
	/// these bases, so repeated frames do not compound the factor.
	/// </summary>
	private float annikast, tommyst, pippist, herrnilssonst;
	private float annikasft, tommysft, pippisft, herrnilssonsft;
	
	void SetupStreamTimers()
	{
		annikast 	= annikaStreamTime;
		tommyst 	= tommyStreamTime;
		pippist 	= pippiStreamTime;
		herrnilssonst = herrNilssonStreamTime;	
		
		annikasft	 = annikaStreamFrequenzyTime;
		tommysft 	 = tommyStreamFrequenzyTime;
		pippisft 	 = pippiStreamFrequenzyTime;
		herrnilssonsft = herrNilssonStreamFrequenzyTime;
	}
	
	void AddZSvikt()
	{
		// Places a new ZSvikt instance at ZBOX's x and z, at the top edge of ZBOX's renderer
		// bounds, and parents it to this character. The name "ZSvikt" is what SleepLevelLogic
		// searches for.
		zSvikt = Instantiate(Camera.main.gameObject.GetComponent<StayAwakeMain>().zSviktPrefab) as GameObject;
		Transform boxTransform = myTransform.FindChild("ZBOX");
		
		Vector3 nPosition = new Vector3(boxTransform.position.x, 
			boxTransform.gameObject.renderer.bounds.max.y,
			boxTransform.position.z);
		zSvikt.transform.position = nPosition;
		zSvikt.transform.parent = myTransform;
		zSvikt.name = "ZSvikt";
	}
	
	void SetupComponents()
	{
		Renderer[] renderers = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers) {
			if(r.gameObject.name == "ZBOX") {
				r.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Each frame: count Timer down; once it is at or below zero, spend Relay seconds counting
	/// Frequenzy down. When Frequenzy runs out and the Z count is not exactly 4, spawn one Z and
	/// restart Frequenzy. When Relay runs out, reset Relay and Timer. Frequenzy is not reset at the
	/// end of a window, so any remainder carries into the next one. With the defaults, a window
	/// lasts 2s and Frequenzy starts at 1.8s, so the first window spawns once.
	/// </summary>
	private void AnnikaZLogic()
	{

		if(annikaStreamTimer > 0.0f)
		{
			annikaStreamTimer -= Time.deltaTime;
		}
		else 
		{
			if(annikaStreamRelay > 0.0f)
			{
				if(annikaStreamFrequenzy > 0.0f)
				{
					annikaStreamFrequenzy -= Time.deltaTime;
				}
				else if(AmountOfZas() != 4)
				{
					Znarka();
					
					annikaStreamFrequenzy = annikaStreamFrequenzyTime;
				}
				
				annikaStreamRelay -= Time.deltaTime;
			}
			else 
			{
				annikaStreamRelay = annikaStreamRelayTime;
				annikaStreamTimer = annikaStreamTime;
			}
		}
	}

	/// <summary>
	/// Same countdown scheme as AnnikaZLogic, applied to the tommy fields.
	/// </summary>
	private void TommyZLogic()
	{
		
		if(tommyStreamTimer > 0.0f)
		{
			tommyStreamTimer -= Time.deltaTime;
		}
		else 
		{
			if(tommyStreamRelay > 0.0f)
			{
				if(tommyStreamFrequenzy > 0.0f)
				{
					tommyStreamFrequenzy -= Time.deltaTime;
				}
				else if(AmountOfZas() != 4)
				{
					Znarka();
					
					tommyStreamFrequenzy = tommyStreamFrequenzyTime;
				}
				
				tommyStreamRelay -= Time.deltaTime;
			}
			else 
			{
				tommyStreamRelay = tommyStreamRelayTime;
				tommyStreamTimer = tommyStreamTime;
			}
		}
	}
	
	/// <summary>
	/// Same countdown scheme as AnnikaZLogic, applied to the pippi fields.
	/// </summary>
	private void PippiZLogic()
	{
		
		if(pippiStreamTimer > 0.0f)
		{
			pippiStreamTimer -= Time.deltaTime;
		}
		else 
		{
			if(pippiStreamRelay > 0.0f)
			{
				if(pippiStreamFrequenzy > 0.0f)
				{
					pippiStreamFrequenzy -= Time.deltaTime;
				}
				else if(AmountOfZas() != 4)
				{
					Znarka();
					
					pippiStreamFrequenzy = pippiStreamFrequenzyTime;
				}
				
				pippiStreamRelay -= Time.deltaTime;
			}
			else 
			{
				pippiStreamRelay = pippiStreamRelayTime;
				pippiStreamTimer = pippiStreamTime;
			}
		}
	}
	/// <summary>
	/// Same countdown scheme as AnnikaZLogic, applied to the herrNilsson fields.
	/// </summary>
	private void HerrNilssonZLogic()
	{
		
		if(herrNilssonStreamTimer > 0.0f)
		{
			herrNilssonStreamTimer -= Time.deltaTime;
		}
		else 
		{
			if(herrNilssonStreamRelay > 0.0f)
			{
				if(herrNilssonStreamFrequenzy > 0.0f)
				{
					herrNilssonStreamFrequenzy -= Time.deltaTime;
				}
				else if(AmountOfZas() != 4)
				{
					Znarka();
					
					herrNilssonStreamFrequenzy = herrNilssonStreamFrequenzyTime;
				}
				
				herrNilssonStreamRelay -= Time.deltaTime;
			}
			else 
			{
				herrNilssonStreamRelay = herrNilssonStreamRelayTime;
				herrNilssonStreamTimer = herrNilssonStreamTime;
			}
		}
	}

	/// <summary>
	/// Counts a click and steps progress back by one.
	/// </summary>
	public void IncreaseZClick()
	{
		zClicks++;
		DecreaseSleepLevel();
	}
	
	/// <summary>
	/// Progress never goes below 0. sleepLevel drops by one only on the step that brings progress
	/// to exactly 0.
	/// </summary>
	void DecreaseSleepLevel()
	{
		if(sleepLevelProgress > 0)
		{
			sleepLevelProgress--;
			
			if(sleepLevelProgress == 0 && sleepLevel != 0)
			{
				sleepLevel--;
			}
		}
	}
	
	/// <summary>
	/// Returns the zero-based rank of me among this character's direct children that carry
	/// StayAwakeZScript, ordered by ascending lifetime. Returns 0 when me is not among them. Zs
	/// parented under ZSvikt are not direct children and are not ranked.
	/// </summary>
	public int GetMyQueueNumber(GameObject me)
	{
		int myQueueNumber = 0;
		System.Collections.ArrayList zObjects = new System.Collections.ArrayList();
		
		/** Only keep the children that are z's */
		for(int i = 0; i < myTransform.GetChildCount(); i++)
		{
			GameObject x = myTransform.GetChild(i).gameObject;
			if(x.GetComponent<StayAwakeZScript>() != null)
			{
				zObjects.Add(x);
			}
		}
		
		/** Fetch components for the rest */
		StayAwakeZScript[] zScripts = new StayAwakeZScript[zObjects.Count];
		for(int i = 0; i < zObjects.Count; i++)
		{
			GameObject g = (GameObject) zObjects[i];
			zScripts[i] = g.GetComponent<StayAwakeZScript>();
		}		
		
		/** Bubble sort them by their lifetime */
		bool swapped = true;
		// Each pass bubbles the largest remaining lifetime to the end, so the next pass stops one
		// element sooner. With no Zs, Length-check is -1, no pass swaps, and the loop ends.
		int check = 0;
		while(swapped) 
		{
			swapped = false;
			check++;
			for(int i = 0; i < zScripts.Length-check; i++) 
			{
				if(zScripts[i].lifetime > zScripts[i+1].lifetime) 
				{
					StayAwakeZScript temp = zScripts[i];
					zScripts[i] = zScripts[i+1];
					zScripts[i+1] = temp;
					swapped = true;
				}
			}
		}
		
		/** Find the queue number for the one who called me */
		for(int i = 0; i < zScripts.Length; i++)
		{
			// If me appeared more than once, the last index would win.
			if(zScripts[i].gameObject.Equals(me))
			{
				myQueueNumber = i;
			}
		}
		
		return myQueueNumber;
	}
	
	/// <summary>
	/// Counts every StayAwakeZScript in this object's hierarchy, including Zs under ZSvikt. The
	/// spawn checks compare this count with 4.
	/// </summary>
	public int AmountOfZas() 
	{
		int i = 0;
		
		StayAwakeZScript[] zs = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
		for(int k = 0; k < zs.Length; k++) 
		{
			i++;
		}
		
		return i;
	}
	
	/// <summary>
	/// Calls ReColor on every Z anywhere in the hierarchy.
	/// </summary>
	public int CallReColorOnAll()
	{
		int i = 0;
		StayAwakeZScript[] zs = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
		foreach(StayAwakeZScript z in zs) 
		{
			z.ReColor();
		}
		return i;
	}

	/// <summary>
	/// Progress wraps from 4 to 0. On the wrap, if exactly four Zs are flagged isInTop, each is
	/// told RemoveWithEase and detached, and this character is detached from its own parent. That
	/// parent change is what SleepLevelLogic reads on the next frame to switch the character to
	/// asleep.
	/// </summary>
	public void IncreaseSleepLevelProgress()
	{
		sleepLevelProgress++;
		
		if(sleepLevelProgress == maximumSleepLevelProgress)
		{
			sleepLevelProgress = 0;
			
			if(GetInTopZas().Count == 4) 
			{
				ArrayList z = GetInTopZas();
				
				if(z != null || z.Count != 0) 
				{
					for(int i = 0; i < z.Count; i++)
					{
						GameObject g = ((GameObject) z[i]);
						g.GetComponent<StayAwakeZScript>().RemoveWithEase();
						
						g.transform.parent = null;
						myTransform.parent = null;
					}
				}
			}
		}
	}

	private void SleepLevelLogic()
	{
		// A null parent means this character has fallen asleep. aSleep is set before
		// PlayBodySpriteAnimation runs so that call picks the EndSprite clip. The name check uses
		// ArmR for Pippi and Body for the others.
		if(myTransform.parent == null)
		{
			if(!aSleep)
			{
				aSleep = true;
				currentAnimation = ("aSleep");
				if(myGameObject.name.Contains("Pippi"))
				{
					myTransform.FindChild("Animation").gameObject.animation.Play(myGameObject.name + "End");
					PlayBodySpriteAnimation(4, myTransform.FindChild("Animation").FindChild("ArmR").gameObject);
				}
				else 
				{
					myTransform.FindChild("Animation").gameObject.animation.Play(myGameObject.name + "End");
					PlayBodySpriteAnimation(4, myTransform.FindChild("Animation").FindChild("Body").gameObject);
				}
			}
		}
		else 
		{
			
			// The level is the number of Zs under ZSvikt, so 0 to 4 are the values that pick an
			// animation. Any higher count matches no branch and leaves the animation unchanged.
			StayAwakeZScript[] ZScripts = myTransform.FindChild("ZSvikt").gameObject.GetComponentsInChildren<StayAwakeZScript>();
			if(ZScripts != null)
			{
				sleepLevel = ZScripts.Length;
			}
			else 
			{
				sleepLevel = 0;
			}
			
			// Returns to the start animation only when ZSvikt holds no Zs and no Z is flagged
			// isInTop.
			if(sleepLevel == 0 && GetInTopZas().Count == 0 )
			{
				if(currentAnimation != (animationObject.transform.parent.gameObject.name + "Start"))
				{
					currentAnimation = (animationObject.transform.parent.gameObject.name + "Start");
					
					BodyAnimation(sleepLevel);
					EyeAnimation(sleepLevel);
				}
			}
			else if(sleepLevel == 1)
			{
				// animationObject's parent is this character, so the names built here are like
				// "Tommy1". The Contains checks read the previous frame's animation name and block
				// a drop from a higher level to 1, 2 or 3. Because they test the whole string, a
				// digit in the character's name also counts as a higher level.
				if(currentAnimation != (animationObject.transform.parent.gameObject.name + 1)
				   && !lastAnimation.Contains(2+"")
				   && !lastAnimation.Contains(3+"")
				   && !lastAnimation.Contains(4+"") ) 
				{
					currentAnimation = (animationObject.transform.parent.gameObject.name + 1);
					
					BodyAnimation(sleepLevel);
					EyeAnimation(sleepLevel);
				}
			} 
			else if(sleepLevel == 2)
			{
				if(currentAnimation != (animationObject.transform.parent.gameObject.name + 2)
				   && !lastAnimation.Contains(3+"")
				   && !lastAnimation.Contains(4+"") ) 
				{
					currentAnimation = (animationObject.transform.parent.gameObject.name + 2);
					
					BodyAnimation(sleepLevel);
					EyeAnimation(sleepLevel);
				}
			}
			else if(sleepLevel == 3)
			{
				if(currentAnimation != (animationObject.transform.parent.gameObject.name + 3)
				   && !lastAnimation.Contains(4+"")) 
				{
					currentAnimation = (animationObject.transform.parent.gameObject.name + 3);
					
					BodyAnimation(sleepLevel);
					EyeAnimation(sleepLevel);
				}
			}
			else if(sleepLevel == 4)
			{
				if(currentAnimation != (animationObject.transform.parent.gameObject.name + 4))
				{
					currentAnimation = (animationObject.transform.parent.gameObject.name + 4);
					
					BodyAnimation(sleepLevel);
					EyeAnimation(sleepLevel);
				}
			}
			
			// Kept every frame so the next frame's Contains checks see the animation that is now
			// playing.
			lastAnimation = currentAnimation;
		}
	}
	
	private int lastSleepLevel;	
	/// <summary>
	/// Finds the first object in the hierarchy named "Eyes", falling back to the character itself.
	/// Sound plays only when the level changes to 0 from another level. lastSleepLevel starts at 0,
	/// so a first call at level 0 plays no sound. Random.Range(0, 2) on ints returns 0 or 1.
	/// </summary>
	private void EyeAnimation(int sleepLevel)
	{
		Component[] components = myGameObject.GetComponentsInChildren<Component>();
		GameObject eyes = myGameObject;
		foreach(Component c in components)
		{
			if(c.gameObject.name.Equals("Eyes"))
			{
				eyes = c.gameObject;
				break;
			}
		}
		if(sleepLevel == 0 && lastSleepLevel != sleepLevel)
		{
			if(myGameObject.name.Contains("Annika"))
			{
				int rand = Random.Range(0, 2);
				if(rand == 0) 
				{
					Camera.main.GetComponent<StayAwakeMain>().PlaySound(
							Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_0", false));		
				}
				else 
				{
					Camera.main.GetComponent<StayAwakeMain>().PlaySound(
							Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_1", false));			
				}
			}
			else if(myGameObject.name.Contains("Pippi"))
			{
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(
							Guttural.GetGuttural("PIPPI_Smask_5", false));
			}
			else if(myGameObject.name.Contains("Tommy"))
			{
				int rand = Random.Range(0, 2);
				if(rand == 0) 
				{
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(
							Guttural.GetGuttural("UnlocalizedSounds/Tommy/Huh_0", false));
				}
				else 
				{
					Camera.main.GetComponent<StayAwakeMain>().PlaySound(
							Guttural.GetGuttural("UnlocalizedSounds/Tommy/Huh_1", false));	
				}
			} 
			else /** Its herr nilsson */
			{
				int rand = Random.Range(0, 2);
				if(rand == 0) 
				{
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(
							Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN4", false));	
				}
				else 
				{
					Camera.main.GetComponent<StayAwakeMain>().PlaySound(
							Guttural.GetGuttural("UnlocalizedSounds/HerrN/HNBesviken2", false));	
				}
			}
		}
		
		// For Annika, eye clips map levels 0–1 to 1, 2–3 to 2 and 4 to 3. For the others, levels 1
		// to 4 map one to one, and 0 also uses 1.
		if(myGameObject.name.Contains("Annika")) 
		{
			if(sleepLevel == 0)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(1)+("Sprite"));
			}
			else if(sleepLevel == 1)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(1)+("Sprite"));
			}
			else if(sleepLevel == 2)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(2)+("Sprite"));
			}
			else if(sleepLevel == 3)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(2)+("Sprite"));
			}
			else if(sleepLevel == 4)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(3)+("Sprite"));
			}
		} 
		else  
		{
			if(sleepLevel == 0)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(1)+("Sprite"));
			}
			else if(sleepLevel == 1)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(1)+("Sprite"));
			}
			else if(sleepLevel == 2)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(2)+("Sprite"));
			}
			else if(sleepLevel == 3)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(3)+("Sprite"));
			}
			else if(sleepLevel == 4)
			{
				eyes.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("Eyes")+(4)+("Sprite"));
			}
		}
		
		lastSleepLevel = sleepLevel;
	}
	
	/// <summary>
	/// Pippi only cross-fades the clip on the Animation object. The others also play a body sprite
	/// clip.
	/// </summary>
	private void BodyAnimation(int frame)
	{
		if(myGameObject.name.Contains("Pippi"))
		{
			PlayBodyAnimation(frame, myTransform.FindChild("Animation").gameObject);
		}
		else 
		{
			PlayBodySpriteAnimation(frame, myTransform.FindChild("Animation").FindChild("Body").gameObject);
			PlayBodyAnimation(frame, myTransform.FindChild("Animation").gameObject);
		}
	}
	
	/// <summary>
	/// Frame 0 cross-fades to name+"Start", and any other frame to the name followed by the number.
	/// For example, level 3 on "Tommy" gives "Tommy3".
	/// </summary>
	private void PlayBodyAnimation(int frame, GameObject g)
	{
		if(frame == 0)
		{
			g.animation.CrossFade(myGameObject.name + ("Start"));
		} 
		else 
		{
			g.animation.CrossFade(myGameObject.name + ("")  + frame);
		}
	}
	
	/// <summary>
	/// The frame argument is ignored here. The clip depends only on whether the character is
	/// asleep.
	/// </summary>
	private void PlayBodySpriteAnimation(int frame, GameObject g)
	{
		if(aSleep)
		{
			g.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("EndSprite"));
		}
		else 
		{
			g.GetComponent<exSpriteAnimation>().Play(myGameObject.name+("StartSprite"));
		}
	}

	/// <summary>
	/// Spawns a Z directly under this character, not under ZSvikt, and attaches its
	/// StayAwakeZScript here.
	/// </summary>
	public void Znarka() 
	{
		GameObject o = Instantiate(zPrefab) as GameObject;
		o.transform.parent = myTransform;
		o.AddComponent<StayAwakeZScript>();
	}
	
	/// <summary>
	/// With a positive clock, each wait is scaled by (timeRelay - clock) / timeRelay. For example,
	/// a clock of 3 gives 0.75, so a 5s base becomes 3.75s. A clock above 12 gives a negative wait,
	/// so the Timer branch is skipped right after a reset. With a clock of 0 or less, the last
	/// scaled values stay in place.
	/// </summary>
	private void SleepLevelMetaLogic()
	{
		StayAwakeMain sam = Camera.main.gameObject.GetComponent<StayAwakeMain>();

	    if(sam.GetGameClockTime() > 0)
		{
			annikaStreamTime = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * annikast;
			tommyStreamTime	 = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * tommyst;
			pippiStreamTime	 = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * pippist;
			herrNilssonStreamTime = ((timeRelay - sam.GetGameClockTime()) / timeRelay) * herrnilssonst;
		} 
		
		ArangeFrequenzyIfPlayerIsQuick(sam);
	}
	
	/// <summary>
	/// Runs only after StayAwakeMain's history holds more than 20 entries. The average lifetime
	/// divided by 10 picks an offset: below 0.1 adds 0.3, 0.1–0.15 adds 0.45, 0.15–0.2 adds 0.8,
	/// and everything else uses 1. The factor is capped at 1. For example, an average of 0.5 gives
	/// 0.05+0.3 = 0.35, so 1.8s becomes 0.63s. An average of 1.8 gives 0.98, so 1.8s becomes about
	/// 1.76s.
	/// </summary>
	private void ArangeFrequenzyIfPlayerIsQuick(StayAwakeMain sam)
	{
		
		float relativeTime			 = 1.0f;		
		
		float timeBeforeFrequenzy1	 = 0.1f;
		float timeBeforeFrequenzy2	 = 0.15f;			
		float timeBeforeFrequenzy3	 = 0.2f;		
		float timeBeforeFrequenzy4	 = 0.25f;
		
		if(sam.GetZLifeTimeHistory().Count > 20)
		{
			relativeTime	 = sam.GetAverageZLifeTimeHistory() / 10;
			
			if(relativeTime < timeBeforeFrequenzy1)
			{
				relativeTime += timeBeforeFrequenzy1 + timeBeforeFrequenzy1 + timeBeforeFrequenzy1;	
			}
			else if(relativeTime > timeBeforeFrequenzy1 && relativeTime < timeBeforeFrequenzy2)
			{
				relativeTime += timeBeforeFrequenzy2 + timeBeforeFrequenzy2 + timeBeforeFrequenzy2;	
			}
			else if(relativeTime > timeBeforeFrequenzy2 && relativeTime < timeBeforeFrequenzy3)
			{
				relativeTime += timeBeforeFrequenzy3 + timeBeforeFrequenzy3 + timeBeforeFrequenzy3 + timeBeforeFrequenzy3;
			}
			else if(relativeTime > timeBeforeFrequenzy4)
			{
				relativeTime = 1.0f;	
			}
			else
			{
				relativeTime = 1.0f;
			}
			
			// A NaN average fails every comparison above, so it already lands in the final else
			// and is set to 1.
			if(relativeTime > 1.0f)
			{
				relativeTime = 1.0f;
			}
			else if(relativeTime.ToString().Equals("NaN"))
			{
				relativeTime = 1.0f;
			}
			
			annikaStreamFrequenzyTime	= annikasft 	* relativeTime;
			tommyStreamFrequenzyTime	= tommysft 		* relativeTime;
			pippiStreamFrequenzyTime	= pippisft 		* relativeTime;
			herrNilssonStreamFrequenzyTime = herrnilssonsft * relativeTime;
		}
	}
	
	private bool commented;
	
	/// <summary>
	/// Runs at most once per character. For Tommy or Annika, it stops and clears every AudioSource
	/// under the camera, plays a localized clip through StayAwakeMain's player, and runs
	/// PlayPippiSpeak on this component for the clip's length. For Pippi, it sets the shared
	/// pippiIsAsleep flag, and Update checks that flag before calling here. For any other name,
	/// only the local flag is set.
	/// </summary>
	private void PlayPippiCommentaryOnce()
	{
		if(!commented) 
		{
			commented = true;
			if(myGameObject.name.Contains("Tommy"))
			{
				AudioSource[] ass = Camera.main.gameObject.GetComponentsInChildren<AudioSource>();
				
				foreach(AudioSource a in ass)
				{
					a.Stop();
					a.clip = null;
				}
				
				AudioClip ac = Localizer.GetSound("015_02");
				Camera.main.gameObject.GetComponent<StayAwakeMain>().gsp.Play(ac, 1.0f, 1.0f);
				StartCoroutine(Camera.main.gameObject.GetComponent<StayAwakeMain>().PlayPippiSpeak(ac.length));
			}
			else if(myGameObject.name.Contains("Annika"))
			{
				AudioSource[] ass = Camera.main.gameObject.GetComponentsInChildren<AudioSource>();
				
				foreach(AudioSource a in ass)
				{
					a.Stop();
					a.clip = null;
				}
				
				AudioClip ac = Localizer.GetSound("015_01");
				Camera.main.gameObject.GetComponent<StayAwakeMain>().gsp.Play(ac, 1.0f, 1.0f);
				StartCoroutine(Camera.main.gameObject.GetComponent<StayAwakeMain>().PlayPippiSpeak(ac.length));
			} 
			else if(myGameObject.name.Contains("Pippi"))
			{
				Camera.main.gameObject.GetComponent<StayAwakeMain>().pippiIsAsleep = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While awake, only one spawn routine runs, chosen by the first name match in the order
		// Tommy, Annika, HerrNilsson, Pippi.
		if(!aSleep)
		{
			if(myGameObject.name.Contains("Tommy"))
			{
				TommyZLogic();
			}
			else if(myGameObject.name.Contains("Annika")) 
			{
				AnnikaZLogic();
			}
			else if(myGameObject.name.Contains("HerrNilsson"))
			{
				HerrNilssonZLogic();
			}
			else if(myGameObject.name.Contains("Pippi"))
			{
				PippiZLogic();
			}
		}
		else 
		{
			// clean away zas if they are there
			if(audioSource == null)
			{
				// Destroys every Z in the hierarchy each asleep frame that passes this check.
				CleanAllZas();
			}
			
			if(!Camera.main.gameObject.GetComponent<StayAwakeMain>().pippiIsAsleep)
			{
				PlayPippiCommentaryOnce();
			}
			
			// Starts the clip loop once. The loop then restarts itself.
			if(!onceleane) 
			{
				StartCoroutine(PlaySleepingSounds());
				onceleane = true;
			}
		}
		
		// These run in both states. SleepLevelLogic is what detects the switch to asleep.
		SleepLevelLogic();
		SleepLevelMetaLogic();
	}
	
	private bool onceleane;
	
	/// <summary>
	/// Picks a clip by name, with a random choice for Annika (0–4), Pippi (0–3) and the rest (0–3),
	/// and plays it through gsp. After waiting the clip's length, it starts a fresh copy of itself,
	/// so clips play back to back with a new pick each time. Tommy always gets the same clip.
	/// </summary>
	private IEnumerator PlaySleepingSounds()
	{
		AudioClip ac = null;
		if(myGameObject.name.Contains("Tommy")) 
		{
			ac = Guttural.GetGuttural("PIPPI_Snark_long", false);
		}
		else if(myGameObject.name.Contains("Annika")) 
		{
			int rand = Random.Range(0, 5);
			if(rand == 0) {
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_0", false);
			} 
			else if(rand == 1)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_1", false);
			}
			else if(rand == 2)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_2", false);
			}
			else if(rand == 3)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_3", false);
			}
			else
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Snark_4", false);
			}
		}
		else if(myGameObject.name.Contains("Pippi"))
		{
			int rand = Random.Range(0, 4);
			if(rand == 0) {
				ac = Guttural.GetGuttural("PIPPI_Snark_0", false);
			} 
			else if(rand == 1)
			{
				ac = Guttural.GetGuttural("PIPPI_Snark_1", false);
			}
			else if(rand == 2)
			{
				ac = Guttural.GetGuttural("PIPPI_Snark_2", false);
			}
			else
			{
				ac = Guttural.GetGuttural("PIPPI_Snark_long", false);
			}
		}
		else
		{
			int rand = Random.Range(0, 4);
			if(rand == 0) {
				ac = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_1", false);
			} 
			else if(rand == 1)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_2", false);
			}
			else if(rand == 2)
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_3", false);
			}
			else
			{
				ac = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN_sleep_4", false);
			}
		}

		gsp.Play(ac, 1.0f, 1.0f);
		
		yield return new WaitForSeconds(ac.length);
		
		StartCoroutine(PlaySleepingSounds());
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the Zs still count as children until then.
	/// </summary>
	void CleanAllZas()
	{
		StayAwakeZScript[] zs = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
		
		foreach(StayAwakeZScript z in zs) 
		{
			Destroy(((StayAwakeZScript)z).gameObject);
		}
	}

	/// <summary>
	/// Collects the objects of every Z in the hierarchy whose isInTop flag is set.
	/// IncreaseSleepLevelProgress and SleepLevelLogic compare the count with 4 and with 0.
	/// </summary>
	private ArrayList GetInTopZas() 
	{
		ArrayList ret = new ArrayList();
		StayAwakeZScript[] zs = myGameObject.GetComponentsInChildren<StayAwakeZScript>();
		
		foreach(StayAwakeZScript z in zs) 
		{
			if(z.gameObject.GetComponent<StayAwakeZScript>().isInTop) 
			{
				ret.Add(((StayAwakeZScript)z).gameObject);
			}
		}
		
		return ret;
	}
}
