/*
 * Lets the player pick up an ingredient by pressing on it, drag it over the bowl and pour it,
 * using a string state machine that Update checks each frame. A press on the ingredient moves it
 * from chooseAble to choosen and then to pouring. While the button stays down, Hold makes the
 * ingredient follow the pointer. A downward flick above the front of the bowl sets tilt, which
 * turns on particles and sound and, if the pointer is above the bowl, adds the ingredient's colour
 * to the recipe after a delay. Releasing goes back through choosen to chooseAble while the object
 * eases home. Every state change is copied into CookingMain.ingredients, which decides whether any
 * ingredient may be picked up.
 */
using UnityEngine;
using System.Collections;

public class CookingIngredientPouring : MonoBehaviour 
{
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	public Transform bowlIngredientTransform;
	
	private CookingMain cookingMain;
	
	private Vector3 originalPosition;
	private Vector3 originalRotation;
	private Vector3 originalLocalScale;
	
	public Vector3 ingredientPourRotation;
	private Vector3 lastInputPosition;
	/// <summary>
	/// Sentinel meaning there is no previous pointer sample. It is set at setup and on release, and
	/// checked before positions are compared.
	/// </summary>
	private readonly Vector3 outrageousNumbers = new Vector3(123456.0f, 123456.0f, 123456.0f);
	
	private ParticleSystem[] ps;
	
	private CookingRecepie cRecepie;
	public Color iColor;
	
	private GameObject aboveBowl;
	
	/// <summary>
	/// Current state name. Update branches on it and SendState copies it into
	/// CookingMain.ingredients, so the strings must match the ones CookingMain checks.
	/// </summary>
	private string state = "chooseAble";
	
	private GeneralSoundPlayer gsp;
	
	private System.Collections.Generic.List<AudioSource> audios = null;
	private bool playingSound = false;
	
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

		cRecepie = GameObject.Find("CookingRecepie").GetComponent<CookingRecepie>();
		
		SetOriginalVector3s();
		
		cookingMain = Camera.main.gameObject.GetComponent<CookingMain>();
		
		// Registers with the shared state table; Dictionary.Add throws if this object is already a
		// key. This relies on CookingMain.Awake having created the dictionary first.
		cookingMain.ingredients.Add(myGameObject, state);
		
		AddBoxCollidersToChildren();
		
		lastInputPosition = outrageousNumbers;
		
		// Emission starts off so particles only show while pouring.
		if(myGameObject.GetComponentInChildren<ParticleSystem>() != null)
		{
			ps = myGameObject.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem par in ps)
			{
				par.enableEmission = false;
			}
		}
		
		// The drop target's side follows the sign of the pour rotation's z: negative picks
		// AboveBowlLeft, and zero or positive picks AboveBowlRight.
		if(ingredientPourRotation.z < 0)
		{
			aboveBowl = GameObject.Find("AboveBowlLeft").gameObject;
		}
		else
		{	
			aboveBowl = GameObject.Find("AboveBowlRight").gameObject;
		}
		
		gsp = myGameObject.AddComponent<GeneralSoundPlayer>();
	}
	
	/// <summary>
	/// The first call only caches the child audio sources and plays nothing. Later calls play the
	/// clip loaded from the resource path built from the object's name, at volume and pitch 1. They
	/// skip this if a cached source already holds a clip whose name contains the object's name.
	/// </summary>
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
		}
		else
		{
			foreach(AudioSource a in audios)
			{
				if(a.clip != null && a.clip.name.Contains(myGameObject.name))
				{
					return;
				}
			}

			gsp.Play(Resources.Load("UnlocalizedSounds/Effects/Cooking/Cooking"+myGameObject.name) as AudioClip,1f,1f);
			
			// Lets SoundLogic watch the cached sources. The flag is only set after the list
			// exists, so SoundLogic never loops over null.
			playingSound = true;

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
		// Every direct child gets a trigger BoxCollider. The raycasts test hits with IsChildOf, so
		// any child's box counts as touching the ingredient.
		for(int i=0;i<myTransform.GetChildCount();i++)
		{
			if(myTransform.GetChild(i).gameObject.GetComponent<Collider>() != null)
			{
				// DestroyImmediate removes the old collider now rather than at frame end, so each
				// child keeps only the new box.
				DestroyImmediate(myTransform.GetChild(i).gameObject.GetComponent<Collider>());
			}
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
		else if(state.Equals("notInUse"))
		{
			
		}
		else if(state.Equals("pouring"))
		{
			InputLogicPouring();
		}
		
		SoundLogic();
	}
	
	/// <summary>
	/// While a sound is flagged, a finished source has its clip cleared and ends the flag. A source
	/// still playing is stopped and cleared as soon as tilt is off.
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
	/// A press whose ray hits this ingredient picks it only when CookingMain reports no other
	/// ingredient busy. getBackToPlace is cleared so the return easing stops.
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
			
			RaycastHit rch;
		
			if(Physics.Raycast(Camera.main.ScreenPointToRay(now), out rch, 1000))
			{
				if(rch.collider.transform.IsChildOf(myTransform))
				{
					if(cookingMain.CanHavePermissionToInteract())
					{
						MakeChoosen();
						getBackToPlace = false;
					}
				}
			}
		}
		
		// Keeps easing home after a release, because LerpBackToOriginalPosition moves only a
		// fraction of the way per frame.
		if(getBackToPlace)
		{
			LerpBackToOriginalPosition();
		}
	}
	
	/// <summary>
	/// Held on the ingredient, it becomes pouring, so a press that chose it in one frame turns into
	/// pouring on the next. Held elsewhere, it eases home and becomes chooseAble once the position
	/// rounded by MATH.RoundToDecimals matches the rounded original. The rounding is needed because
	/// Lerp approaches the target but never lands on it exactly.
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
					MakePouring();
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
			// On release it becomes chooseAble at once, and getBackToPlace lets
			// InputLogicChooseAble finish the return.
			MakeChooseAble();
			getBackToPlace = true;
			LerpBackToOriginalPosition();
		}
	}
	
	private void InputLogicPouring()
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
			
			Hold(now);
			
			// Tracks the pointer's vertical direction. upward starts false, so the pointer must
			// first move up. The next downward turn sets tilt only if the pointer's world point is
			// higher than the top of the InFrontOfBowl renderer's bounds. Tilt then stays on until
			// release, or until Hold finds the pointer over the front of the bowl.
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
					}
				}
			}
			
			lastInputPosition = now;
			
			// Every frame that passes these checks starts another WaitThenAddToDough, so the
			// number of additions grows with how long the pour is held over the bowl.
			if(tilt && (!IsHittingInfrontOfBowl(now)))
			{
				PlaySound();
				TurnParticleSystem(true);
				Color outColor = new Color(iColor.r,iColor.g,iColor.b,5);
				if(IsAboveBowl(now))
				{
					StartCoroutine(WaitThenAddToDough(0.8f,outColor));
				}
			}
			else
			{
				TurnParticleSystem(false);
			}
			
		}
		else
		{
			MakeChoosen();
			lastInputPosition = outrageousNumbers;
			upward = true;
			tilt = false;
			TurnParticleSystem(false);
		}
	}
	
	/// <summary>
	/// RaycastAll returns every collider along the ray, not just the nearest, so the bowl target is
	/// found even behind the ingredient's own trigger boxes.
	/// </summary>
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
	/// The delay gives the particles time to fall before cRecepie.FindAdd receives the name and
	/// colour.
	/// </summary>
	private IEnumerator WaitThenAddToDough(float s, Color blend)
	{
		yield return new WaitForSeconds(s);
		cRecepie.FindAdd(gameObject.name,blend);
	}

	/// <summary>
	/// Fetches the child particle systems again on each call and sets emission on all of them.
	/// </summary>
	private void TurnParticleSystem(bool boolean)
	{
		if(myGameObject.GetComponentInChildren<ParticleSystem>() != null)
		{
			ps = myGameObject.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem par in ps)
			{
				par.enableEmission = boolean;
			}
		}	
	}
	
	/// <summary>
	/// True when any collider along the ray is InFrontOfBowl or one of its descendants.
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
	/// Moves a fraction of the remaining distance toward the pointer each frame; at smoothDeltaTime
	/// 0.016 the factor is 0.32. Over the front of the bowl the ingredient is pushed to camera z
	/// plus 150 and tilt is cleared. Otherwise it sits at the bowl ingredient's depth. Its scale
	/// also grows toward 1.25 times the original.
	/// </summary>
	private void Hold(Vector3 now)
	{
		Vector3 holdVector =  Vector3.Lerp(myTransform.position, Camera.main.ScreenToWorldPoint(now), Time.smoothDeltaTime * 20); 
		holdVector.z = bowlIngredientTransform.position.z;
		myTransform.position = holdVector;
		
		
		
		if(IsHittingInfrontOfBowl(now))
		{
			holdVector.z = Camera.main.transform.position.z + 150;
			tilt = false;
		}
		else
		{
			holdVector.z = cookingMain.GetBowlIngridientPosition().position.z;
		}
		myTransform.position = holdVector;
		
		myTransform.localScale = Vector3.Lerp(myTransform.localScale, originalLocalScale * 1.25f, Time.smoothDeltaTime * 20);
		
		// When tilted it turns toward the full pour rotation at 300 degrees per second; otherwise
		// it turns toward half that rotation at 600.
		if(tilt)
		{
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation,Quaternion.Euler(ingredientPourRotation), Time.deltaTime * 300);
		}
		else
		{
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation,Quaternion.Euler(ingredientPourRotation*0.5f), Time.deltaTime * 600);
		}
		
		
		
		
	}
	
	private void LerpHere(Vector3 p, float speed)
	{
		myTransform.position = Vector3.MoveTowards(myTransform.position, p, Time.smoothDeltaTime * speed);
	}
	

	
	#endregion
	
	#region States
	

	
	/// <summary>
	/// Keeps CookingMain's table in step with state. The indexer assigns rather than adds, so it
	/// works after the Add done at setup.
	/// </summary>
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
	
	private void MakeChoosenFromPuring()
	{
		state = "choosen";
		SendState();
	}
	
	private void MakeChooseAble()
	{
		state = "chooseAble";
		SendState();
	}
	
	private void MakeNotInUse()
	{
		state = "notInUse";
		SendState();
	}
	
	private void MakePouring()
	{
		state = "pouring";
		SendState();
	}
	
	/// <summary>
	/// Position and scale close a fraction smoothDeltaTime*10 of the gap per frame, while rotation
	/// turns at up to 600 degrees per second.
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
	/// upward and tilt track the pour gesture; both are reset when the button is released.
	/// </summary>
	private bool chooseablelean;
	private bool upward;
	private bool tilt;
	
	#endregion
}
