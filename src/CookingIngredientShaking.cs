/*
 * Uses the same pick-up-and-drag flow as pouring, but a single press on the ingredient goes
 * straight from chooseAble to shaking, and the ingredient comes out in short bursts instead of a
 * steady stream. While the button is held, Shake makes the ingredient follow the pointer. A
 * downward turn above the front of the bowl sets tilt, and each later upward turn while tilted
 * starts SprinkleForAWhile. That burst plays a sound, emits particles briefly and, if the burst
 * point was above the bowl, adds the colour to the recipe. Releasing returns to choosen and then
 * chooseAble, easing the object back. The state is mirrored into CookingMain.ingredients, which
 * decides whether any ingredient may be picked.
 */
using UnityEngine;
using System.Collections;

public class CookingIngredientShaking : MonoBehaviour 
{
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	private Transform bowlIngredientTransform;
	
	private CookingMain cookingMain;
	
	private Vector3 originalPosition;
	private Vector3 originalRotation;
	private Vector3 originalLocalScale;
	
	public Vector3 ingredientSprinkleRotation;
	private Vector3 lastInputPosition;
	/// <summary>
	/// Sentinel meaning there is no previous pointer sample; it is checked before positions are
	/// compared.
	/// </summary>
	private readonly Vector3 outrageousNumbers = new Vector3(123456.0f, 123456.0f, 123456.0f);

	private Bounds shakeBounds;
	
	private string state = "chooseAble";
	
	private ParticleSystem[] ps;
	
	private CookingRecepie cRecepie;
	public Color iColor;
	
	private GameObject aboveBowl;
	
	private GeneralSoundPlayer gsp;
	
	/// <summary>
	/// Every played clip gets a random pitch between lowPitch and highPitch, at this volume.
	/// </summary>
	public float lowPitch = 0.9f;
	public float highPitch = 1f;
	public float volume = 1f;
	
	private System.Collections.Generic.List<AudioSource> audios = null;
	private bool playingSound = false;
	
	/// <summary>
	/// Number of numbered clip variants; 0 means the single unnumbered clip is used.
	/// </summary>
	public int amountOfClips;

	private bool getBackToPlace;

	#region Normal
	
	private void Start()
	{	
		SetupScriptReference();
	}
	
	private void SetupScriptReference()
	{
		myTransform = transform;
		myGameObject = gameObject;

		SetOriginalVector3s();
		
		cRecepie = GameObject.Find("CookingRecepie").GetComponent<CookingRecepie>();
		
		cookingMain = Camera.main.gameObject.GetComponent<CookingMain>();
		// Taken from CookingMain here instead of being set in the Inspector.
		bowlIngredientTransform = cookingMain.GetBowlIngridientPosition();
		
		// Registers with CookingMain, whose Awake builds the dictionary before any Start runs. A
		// second Add for this object would throw.
		cookingMain.ingredients.Add(myGameObject, state);
		
		AddBoxCollidersToChildren();
		
		lastInputPosition = outrageousNumbers;
		
		if(myGameObject.GetComponentInChildren<ParticleSystem>() != null)
		{
			ps = myGameObject.GetComponentsInChildren<ParticleSystem>();
			// ps is cached only here, so TurnParticleSystem reuses this array instead of searching
			// again.
			TurnParticleSystem(false);
		}
		
		if(ingredientSprinkleRotation.z < 0)
		{
			aboveBowl = GameObject.Find("AboveBowlLeft").gameObject;
		}
		else
		{	
			aboveBowl = GameObject.Find("AboveBowlRight").gameObject;
		}
		
		gsp = myGameObject.AddComponent<GeneralSoundPlayer>();
	}
	
	private void PlaySound()
	{
		if(audios == null)
		{
			audios = new System.Collections.Generic.List<AudioSource>();
			AudioSource[] sources = myGameObject.GetComponentsInChildren<AudioSource>();
			foreach(AudioSource a in sources)
			{
				audios.Add(a);
			}
			
			// The first call both caches the sources and plays. With amountOfClips 3, the integer
			// Random.Range(1,4) excludes 4, so the clip name ends in 1, 2 or 3.
			if(amountOfClips == 0)
			{
				gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/Cooking"+myGameObject.name) as AudioClip,volume,Random.Range(lowPitch,highPitch));
			}
			else
			{
				gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/Cooking"+myGameObject.name + "" + Random.Range(1,amountOfClips+1)) as AudioClip,volume,Random.Range(lowPitch,highPitch));
			}
			
			playingSound = true;
		}
		else
		{
			if(amountOfClips == 0)
			{
				gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/Cooking"+myGameObject.name) as AudioClip,volume,Random.Range(lowPitch,highPitch));
			}
			else
			{
				gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/Cooking"+myGameObject.name + "" + Random.Range(1,amountOfClips+1)) as AudioClip,volume,Random.Range(lowPitch,highPitch));
			}
			
			playingSound = true;
		}
	}
	
	private void TurnParticleSystem(bool boolean)
	{
		if(myGameObject.GetComponentInChildren<ParticleSystem>() != null)
		{
			foreach(ParticleSystem par in ps)
			{
				par.enableEmission = boolean;
			}
		}	
	}
	
	private void SetOriginalVector3s()
	{
		originalPosition = myTransform.position;
		originalRotation = myTransform.rotation.eulerAngles;
		originalLocalScale = myTransform.localScale;
	}
	
	private void AddBoxCollidersToChildren()
	{
		for(int i=0;i<myTransform.GetChildCount();i++)
		{
			// Adds a trigger box to each direct child without removing colliders already there.
			BoxCollider boxCol = myTransform.GetChild(i).gameObject.AddComponent<BoxCollider>();
			boxCol.isTrigger = true;
		}
	}
	#endregion
	
	
	#region Update Logic
	
	private void Update() 
	{
		
		if(state.Equals("chooseAble"))
		{
			InputLogicChooseAble();		
		}
		else if(state.Equals("choosen"))
		{
			InputLogicChoosen();
		}
		else if(state.Equals("shaking"))
		{
			InputLogicShaking();
		}
		
		SoundLogic();
	}
	
	/// <summary>
	/// A finished source has its clip cleared and ends playingSound. A source still playing is cut
	/// off as soon as tilt is off, so sound only lasts while the ingredient is tilted.
	/// </summary>
	private void SoundLogic()
	{
		if(playingSound)
		{
			foreach(AudioSource a in audios)
			{
				if(!a.isPlaying)
				{
					if(a.clip != null)
					{
						a.clip = null;
						playingSound = false;
					}
				}
				else
				{
					
					if(!tilt)
					{
						if(a.clip != null)
						{
							a.Stop();
							a.clip = null;
						}
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// chooseablelean latches the press so only its first frame is tested. Permission is checked
	/// and the ray is cast once; holding the button afterwards cannot pick the ingredient. Any hit
	/// on this object sends it straight to shaking, and releasing clears the latch.
	/// </summary>
	private void InputLogicChooseAble()
	{
		if(Input.GetMouseButton(0))
		{
			Vector3 now = outrageousNumbers;
			
			if(Input.touches.Length == 0)
			{
				now = Input.mousePosition;
			}
			else
			{
				now = Input.touches[0].position;
			}
			
			if(!chooseablelean)
			{
				chooseablelean = true;
				
				
				if(cookingMain.CanHavePermissionToInteract())
				{
					RaycastHit[] rchs = Physics.RaycastAll(Camera.main.ScreenPointToRay(now), 1000);
					foreach(RaycastHit rch in rchs)
					{	
						if(rch.collider.transform.IsChildOf(myTransform))
						{
							
							
							getBackToPlace = false;
							MakeShaking();
							
						}
					}
				}
				
			}
			
		}
		else
		{
			if(chooseablelean) 
			{
				chooseablelean = false;
			}
		}
		
		if(getBackToPlace)
		{
			LerpBackToOriginalPosition();
		}
	}
	
	/// <summary>
	/// Reached after a shake is released. With the button up, it becomes chooseAble and sets
	/// getBackToPlace. Held on the ingredient, it resumes shaking. Held elsewhere, it eases home
	/// and becomes chooseAble once the rounded positions match, since Lerp never lands exactly.
	/// </summary>
	private void InputLogicChoosen()
	{	
		if(Input.GetMouseButton(0))
		{
			Vector3 now = outrageousNumbers;
			
			if(Input.touches.Length == 0)
			{
				now = Input.mousePosition;
			}
			else
			{
				now = Input.touches[0].position;
			}
			
			RaycastHit rch;
			
			if(Physics.Raycast(Camera.main.ScreenPointToRay(now), out rch, 1000))
			{
				if(rch.collider.transform.IsChildOf(myTransform))
				{
					MakeShaking();
				}
				else
				{
					if(MATH.RoundToDecimals(myTransform.position, 0) == MATH.RoundToDecimals(originalPosition, 0))
					{
						MakeChooseAble();
					}
					LerpBackToOriginalPosition();
				}
			}
			else
			{
				if(MATH.RoundToDecimals(myTransform.position, 0) == MATH.RoundToDecimals(originalPosition, 0))
				{
					MakeChooseAble();
				}
				LerpBackToOriginalPosition();
			}
		}
		else
		{
			MakeChooseAble();
			getBackToPlace = true;
			LerpBackToOriginalPosition();
		}
	}
	
	private void InputLogicShaking()
	{
		if(Input.GetMouseButton(0))
		{
			Vector3 now = outrageousNumbers;
			
			if(Input.touches.Length == 0)
			{
				now = Input.mousePosition;
			}
			else
			{
				now = Input.touches[0].position;
			}
			
			Shake(now);
			
			// Upward starts false. A downward turn above the top of InFrontOfBowl's renderer
			// bounds sets tilt, and each upward turn calls Sprinkle, which does nothing unless
			// tilt is on. So with tilt on, one down-and-up shake gives one burst.
			if(lastInputPosition != outrageousNumbers)
			{
				if(upward)
				{
					
					if(lastInputPosition.y > now.y)
					{
						upward = false;
						if(Camera.main.ScreenToWorldPoint(now).y > cookingMain.GetInfrontOfBowl().renderer.bounds.max.y)
						{
							tilt = true;
						}
					}
					
				}
				else
				{
					if(lastInputPosition.y < now.y)
					{
						upward = true;
						
						Sprinkle(now);
					}
				}
			}
			
			// Storing the sample after the comparison makes the next frame compare against this
			// one.
			lastInputPosition = now;
		}
		else
		{
			MakeChoosen();
			lastInputPosition = outrageousNumbers;
			upward = true;
			tilt = false;
		}
	}
	
	/// <summary>
	/// Each call starts an independent coroutine, so bursts overlap if upward turns come faster
	/// than 0.1 seconds apart.
	/// </summary>
	private void Sprinkle(Vector3 now)
	{
		if(tilt)
		{
			StartCoroutine(SprinkleForAWhile(0.1f,now));
		}
	}
	
	private bool IsAboveBowl(Vector3 now)
	{
		bool returnBool = false;
		RaycastHit[] rchs = Physics.RaycastAll(Camera.main.ScreenPointToRay(now), 1500);
		foreach(RaycastHit rch in rchs)
		{
			if(rch.collider.gameObject == aboveBowl)
			{
				returnBool = true;
			}
		}
		return returnBool;
	}
	
	/// <summary>
	/// The bowl test uses the pointer position captured when the burst began, not where the pointer
	/// is after the wait. The further 0.8 second delay in WaitThenAddToDough lets the particles
	/// fall before cRecepie.FindAdd is called.
	/// </summary>
	private IEnumerator SprinkleForAWhile(float seconds, Vector3 now)
	{
		PlaySound();
		TurnParticleSystem(true);
		yield return new WaitForSeconds(seconds);
		TurnParticleSystem(false);	
		
		if(IsAboveBowl(now))
		{
			Color outColor = new Color(iColor.r,iColor.g,iColor.b,70);
			StartCoroutine(WaitThenAddToDough(0.8f,outColor));
		}
	}
	
	private IEnumerator WaitThenAddToDough(float s, Color blend)
	{
		yield return new WaitForSeconds(s);
		cRecepie.FindAdd(gameObject.name,blend);
	}
	
	/// <summary>
	/// True when any collider along the ray is InFrontOfBowl or one of its descendants; the first
	/// match returns at once.
	/// </summary>
	private bool IsHittingInfrontOfBowl(Vector3 now)
	{
		bool returnBool = false;
		RaycastHit[] rchs = Physics.RaycastAll(Camera.main.ScreenPointToRay(now), 1000);
		foreach(RaycastHit rch in rchs)
		{
			if(rch.collider.transform.IsChildOf(cookingMain.GetInfrontOfBowl().transform))
			{
				return true;
			}
			
			if(rch.collider.transform == cookingMain.GetInfrontOfBowl().transform)
			{
				return true;
			}
			
		}
		return returnBool;
	}
	
	/// <summary>
	/// Follows the pointer by a fraction smoothDeltaTime*20 of the gap each frame; at 0.016 that is
	/// 0.32. Over the front of the bowl the depth becomes camera z plus 70 and tilt is cleared.
	/// Otherwise it takes the bowl ingredient's depth. Scale eases toward 1.25 times the original.
	/// </summary>
	private void Shake(Vector3 now)
	{
		Vector3 holdVector =  Vector3.Lerp(myTransform.position, Camera.main.ScreenToWorldPoint(now), Time.smoothDeltaTime * 20); 
		holdVector.z = bowlIngredientTransform.position.z;
		myTransform.position = holdVector;
		
		if(IsHittingInfrontOfBowl(now))
		{
			holdVector.z = Camera.main.transform.position.z + 70;
			tilt = false;
		}
		else
		{
			holdVector.z = cookingMain.GetBowlIngridientPosition().position.z;
		}
		myTransform.position = holdVector;
		
		myTransform.localScale = Vector3.Lerp(myTransform.localScale, originalLocalScale * 1.25f, Time.smoothDeltaTime * 20);
		
		// When tilted it turns toward the full sprinkle rotation at 300 degrees per second;
		// otherwise it turns toward half of it at 600.
		if(tilt)
		{
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation,Quaternion.Euler(ingredientSprinkleRotation), Time.deltaTime * 300);
		}
		else
		{
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation,Quaternion.Euler(ingredientSprinkleRotation*0.5f), Time.deltaTime * 600);
		}
	}
	
	/// <summary>
	/// Keeps the current z and picks x and y uniformly inside the given bounds. The parameter hides
	/// the shakeBounds field of the same name.
	/// </summary>
	private Vector3 GetRandomShakePointInsideShakeBounds(Bounds shakeBounds)
	{
		Vector3 returnVector = myTransform.position;

		returnVector.x = Random.Range(shakeBounds.min.x,shakeBounds.max.x);
		returnVector.y = Random.Range(shakeBounds.min.y,shakeBounds.max.y);

		return returnVector;
	}
	
	/// <summary>
	/// Width and height come from the packed extremes, and depth is fixed at 7. Each of the four
	/// property reads reruns the child scan.
	/// </summary>
	private Vector3 GetTotalSize()
	{
		Vector3 returnVector = Vector3.zero;
		returnVector.x = GetTotalMinAndMaxVectors().z - GetTotalMinAndMaxVectors().x;
		returnVector.y = GetTotalMinAndMaxVectors().w - GetTotalMinAndMaxVectors().y;
		returnVector.z = 7.0f;
		return returnVector;
	}
	
	/// <summary>
	/// Packs the direct children's renderer bounds as min x, min y, max x, max y into x, y, z, w.
	/// Starting at 7000 and -7000 means any child inside that range replaces them; with no children
	/// the result stays (7000, 7000, -7000, -7000). For example, children spanning x from -2 to 1
	/// and from 0 to 3 give x -2 and z 3, so GetTotalSize reports width 5. Every child needs a
	/// renderer.
	/// </summary>
	private Vector4 GetTotalMinAndMaxVectors()
	{
		Vector4 returnVector = Vector4.zero;
		returnVector.x = 7000;
		returnVector.y = 7000;
		
		returnVector.z = -7000;
		returnVector.w = -7000;
		for(int i=0;i<myTransform.GetChildCount();i++)
		{
			GameObject go = myTransform.GetChild(i).gameObject;
			if(go.renderer.bounds.min.x < returnVector.x)
			{
				returnVector.x = go.renderer.bounds.min.x;
			}
			
			if(go.renderer.bounds.min.y < returnVector.y)
			{
				returnVector.y = go.renderer.bounds.min.y;
			}
			
			if(go.renderer.bounds.max.x > returnVector.z)
			{
				returnVector.z = go.renderer.bounds.max.x;
			}
			
			if(go.renderer.bounds.max.y > returnVector.w)
			{
				returnVector.w = go.renderer.bounds.max.y;
			}
		}
		return returnVector;
	}
	#endregion
	
	#region States
	

	
	private void SendState()
	{
		cookingMain.ingredients[myGameObject] = state;
	}
	
	private void MakeChoosen()
	{
		state = "choosen";
		SendState();
	}
	private void MakeInBetweeneStates()
	{
		state = "inBetweeneStates";
		SendState();
	}
	
	private void MakeChooseAble()
	{
		state = "chooseAble";
		SendState();
	}
	
	private void MakeShaking()
	{
		state = "shaking";
		SendState();
	}
	
	/// <summary>
	/// Eases position and scale by smoothDeltaTime*10 of the gap per frame and turns at up to 600
	/// degrees per second. The rounded-position checks decide when the return counts as done.
	/// </summary>
	private void LerpBackToOriginalPosition()
	{
		myTransform.position = Vector3.Lerp(myTransform.position,originalPosition,Time.smoothDeltaTime*10);
		
		myTransform.localScale = Vector3.Lerp(myTransform.localScale,originalLocalScale,Time.smoothDeltaTime*10);
		
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation,Quaternion.Euler(originalRotation), Time.smoothDeltaTime * 600);
		
	}
	#endregion

	#region Variables
	/// <summary>
	/// chooseablelean latches a press in InputLogicChooseAble; upward and tilt track the shake
	/// gesture and reset on release.
	/// </summary>
	private bool chooseablelean;
	private bool upward;
	private bool tilt;
	#endregion
	
	protected void OnDestroy()
	{
	}
}
