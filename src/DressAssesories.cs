/*
 * Makes one accessory draggable by touch: one finger moves it, two fingers move, rotate and
 * pinch-scale it. FixedUpdate starts a drag when a touch ray hits this object with the lowest z
 * among the hits and no other item is held; it then detaches the item, reparents it to the manager
 * and gives the child DressCubeCollider a frozen Rigidbody. SetFirstTouchOffset captures offsets
 * whenever the finger count changes, the touch code writes latePosition, and LateUpdate eases the
 * transform toward it. When all fingers lift, LateUpdate either attaches the item to the first
 * object the cube collider reported, recording it in the manager's history and dropping the oldest
 * past three, or lets it fall and return to its start. The flags clicked, interActive and
 * setOffsets and the fields latePosition and lastFingerC carry state between these steps.
 */
using UnityEngine;
using System.Collections;

public class DressAssesories : MonoBehaviour
{
	private GameObject myGameObject;
	private Transform myTransform;
	public float startScale;
	private float lastMagnitude;
	private float s;
	public float lerpScale;
	/// <summary>
	/// Set while a touch holds this accessory; DressAccesoriesManager.IsItemClicked reads it to
	/// stop other items and the back button reacting.
	/// </summary>
	public bool clicked;
	/// <summary>
	/// World-space gap between the object and the touch point, added back each step so the object
	/// keeps its grip point instead of snapping its centre to the finger.
	/// </summary>
	private Vector3 positionOffset;
	private int lastFingerCount;
	private bool setOffsets;
	private Quaternion originalRotation;
	private Vector3 originalScale;
	public Quaternion lastRotation;
	/// <summary>
	/// Difference between the object's rotation and the finger line's rotation at gesture start,
	/// re-added in RotateAroundFingers.
	/// </summary>
	private Quaternion rotationOffset;
	/// <summary>
	/// Target position written by the touch code and eased toward in LateUpdate.
	/// </summary>
	public Vector3 latePosition;
	private Vector3 originalPosition;
	public DressAccesoriesManager dam;
	private DressClothesLine dcl;
	private DressCubeCollider dcc;
	/// <summary>
	/// True from pick-up until the item is placed or dropped; it makes the detach in FixedUpdate
	/// happen once and arms the placement check in LateUpdate.
	/// </summary>
	private bool interActive;
	private GameObject clothesManagerClothesLine;
	public int daIndexHistory;
	/// <summary>
	/// Touch count from the end of the previous LateUpdate, used to spot a change in finger count.
	/// </summary>
	private int lastFingerC;
	private float OUTRAGEOUS = 7777.778f;
	/// <summary>
	/// Exclusive bounds for the pinch scale in FingerScale.
	/// </summary>
	private float maxScale = 0.9f;
	private float minScale = 0.15f;

	void Awake()
	{
		if(Owned())
		{
			SetupScriptReferences();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	bool Owned()
	{
		
		return true;
	}

	void SetupScriptReferences()
	{
		myGameObject = gameObject;
		myTransform = transform;
		// startScale is the scale base for a pinch. It is reset at the start of every two-finger gesture
		// so scaling is relative to the size at that moment.
		s = myTransform.localScale.x;
		startScale = myTransform.localScale.x;
		// These originals are what ReturnToOriginalPosition and the fall tweens restore.
		originalScale = myTransform.localScale;
		lastMagnitude = OUTRAGEOUS;
		positionOffset = new Vector3(OUTRAGEOUS,OUTRAGEOUS,OUTRAGEOUS);
		lastRotation = myTransform.rotation;
		originalRotation = myTransform.rotation;
		latePosition = myTransform.position;
		originalPosition = myTransform.position;
		// Kept so WatchForDressClothesLineAndGetIfPossible can retry GetComponent later if the
		// clothes line's component is not there yet.
		clothesManagerClothesLine = GameObject.Find("ClothesLine");
		dcl  = GameObject.Find("ClothesLine").GetComponent<DressClothesLine>();
		dcc  = myGameObject.GetComponentInChildren<DressCubeCollider>();
	}

	void Start()
	{
		StartCoroutine(RemoveAndAddColliderNextFrame());
		
	}
	
	IEnumerator RemoveAndAddColliderNextFrame()
	{
		// DestroyImmediate removes the collider within this frame, so the check after the yield
		// finds none and a fresh BoxCollider is added.
		if(myGameObject.GetComponent<Collider>() != null)
		{
			DestroyImmediate(myGameObject.GetComponent<Collider>());	
		}
		yield return new WaitForEndOfFrame();
		if(myGameObject.GetComponent<Collider>() == null)
		{
			myGameObject.AddComponent<BoxCollider>();
		}
	}



	void Update()
	{
		// A key press lasts one frame, so it is read here and not in the fixed step.
		if(Input.GetKeyDown(KeyCode.B))
		{
			GetEatenByLillaG();
		}
	}

	void FixedUpdate()
	{		
		// Nothing below runs until the DressClothesLine reference has been found.
		if(dcl != null)
		{
			// Once this item is picked up it is a clicked direct child of the manager, so
			// dam.IsItemClicked turns true and this block is skipped while dragging; release is
			// then caught by the touchCount check below.
			if(dcl.IsItemClicked() == false)
			{
				if(dam.IsItemClicked() == false)
				{
					if(IsClicked())
					{
						
						// Runs once per pick-up: drops the item from its holder's history, moves
						// it under the manager and gives the cube collider a Rigidbody.
						if(interActive == false)
						{
							if(dcc.current != null)
							{
								dam.RemoveFromList(dcc.current,this);
							}
							myTransform.parent = dam.transform;
							AddRigidBody();
							interActive = true;
						}
						clicked = true;
					}
					else if(IsReleased())
					{
						clicked = false;
					}
				}

				// A change to a non-zero finger count asks for fresh offsets, so going from one to
				// two fingers restarts the gesture from the current pose.
				if(lastFingerC != Input.touchCount)
				{
					if(Input.touchCount != 0)
					{
						setOffsets = true;
					}
				}
				
				if(Input.touchCount == 0)
				{
					clicked = false;
				}
				
				if(clicked)
				{
					// Offsets are taken before Ipadtouch in the same step so the new gesture uses
					// them at once.
					if(setOffsets)
					{
						SetFirstTouchOffset();
					}
				}
				
				if(clicked)
				{
					Ipadtouch();
				}
			}
		}

		if(dcl == null)
		{
			WatchForDressClothesLineAndGetIfPossible();
		}
	}

	void WatchForDressClothesLineAndGetIfPossible()
	{

		if(dcl == null && clothesManagerClothesLine.GetComponent<DressClothesLine>() == null)
		{
		}
		else
		{
			dcl = clothesManagerClothesLine.GetComponent<DressClothesLine>();
		}
	}

	bool IsReleased()
	{
		bool day;
		if(Input.touchCount == 0)
		{
			day = true;
		}
		else
		{
			day = false;
		}

		return day;
	}

	/// <summary>
	/// Only the first still-active touch whose ray hits anything decides. It counts only if this
	/// object is among the hits and its z equals the lowest z among them; for a hit at z 3 and this
	/// object at z 5 the result is false, and later touches are not looked at.
	/// </summary>
	bool IsClicked()
	{
		bool day = false;
		if(Input.touches == null || Input.touches.Length == 0)
		{
			return false;
		}
		foreach(Touch t in Input.touches)
		{
			if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
			{
				RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(t.position),1000);
				if(hits != null && hits.Length != 0)
				{
					if(IsMyGameObjectInArrayOfHits(hits))
					{
						if(GetLowestZValueOfTheGameObjectsInHitArray(hits) == myTransform.position.z)
						{
							return true;
						}
					}
					return false;
				}
			}
		}
		return day;
	}

	bool IsMyGameObjectInArrayOfHits(RaycastHit[] hits)
	{
		bool found = false;
		
		foreach(RaycastHit hit in hits)
		{
			if(hit.collider.gameObject == myGameObject)
			{
				found = true;
				break;
			}
		}
		
		return found;
	}

	/// <summary>
	/// Uses each collider's transform z, not the hit point. The first hit always replaces the start
	/// value; hits at z 4, 2 and 6 give 2.
	/// </summary>
	float GetLowestZValueOfTheGameObjectsInHitArray(RaycastHit[] hits)
	{
		float unset = 777.7f;
		float lowestZ = unset;
		
		foreach(RaycastHit hit in hits)
		{
			if(lowestZ == unset)
			{
				lowestZ = hit.collider.transform.position.z;
			}
			else
			{
				if(lowestZ > hit.collider.transform.position.z)
				{
					lowestZ = hit.collider.transform.position.z;
				}
			}
		}
		return lowestZ;
	}

		
	/// <summary>
	/// Counts active touches, compares with the count from the previous call and then stores it, so
	/// a second call in the same frame returns true.
	/// </summary>
	bool IsLastfingerCountSameAsFingerCount()
	{
		bool day = false;
		int count = 0;
		foreach(Touch T in Input.touches)
		{
			if(T.phase != TouchPhase.Ended && T.phase != TouchPhase.Canceled)
			{
				count ++;
			}
		}
		if(lastFingerCount == count)
		{
			day = true;	
		}
		
		lastFingerCount = count;
		
		return day;
	}

	/// <summary>
	/// The count ignores ended and cancelled touches. With three or more, no offset changes, but
	/// setOffsets is still cleared.
	/// </summary>
	void SetFirstTouchOffset()
	{
		int count = 0;
		foreach(Touch T in Input.touches)
		{
			if(T.phase != TouchPhase.Ended && T.phase != TouchPhase.Canceled)
			{
				count ++;
			}
		}
		
		if(count == 1)
		{
			Vector2 mousePos = Input.mousePosition;
			// The offset is measured on the camera's near plane, the same depth Ipadtouch converts
			// at, so the two match up.
			positionOffset = myTransform.position - Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,Camera.mainCamera.near));
		}
		else if(count == 2)
		{
			Vector2 mousePos = Input.mousePosition;
			Vector2 t1 = Input.touches[0].position;
			Vector2 t2 = Input.touches[1].position;
			
			// Start distance and start scale are the base that FingerScale divides and multiplies
			// by.
			lastMagnitude = GetDiffMagnitude(t1,t2);
			startScale = myTransform.localScale.x;
			Vector2 diff = t1 - t2;
			// Vector2.Angle is unsigned (0 to 180), so the axis is flipped when t1 is below t2 to
			// reach the other half of the circle. For t1 (100,100) and t2 (200,100), diff is
			// (-100,0), the angle 180 and the axis forward.
			lastRotation = Quaternion.AngleAxis(Vector2.Angle(Vector2.right,diff),Vector3.forward);
			if(t1.y < t2.y)
			{
				lastRotation = Quaternion.AngleAxis(Vector2.Angle(Vector2.right,diff),-Vector3.forward);
			}
			rotationOffset = Quaternion.Euler(myTransform.rotation.eulerAngles - lastRotation.eulerAngles);
			diff = Vector3.zero;
			if(t1.x < t2.x)
			{
				diff.x = t1.x + ((t2.x-t1.x)*0.5f);
			}
			else
			{
				diff.x = t2.x + ((t1.x-t2.x)*0.5f);
			}
			if(t1.y < t2.y)
			{
				diff.y = t1.y + ((t2.y-t1.y)*0.5f);
			}
			else
			{
				diff.y = t2.y + ((t1.y-t2.y)*0.5f);
			}
			positionOffset = myTransform.position - Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,Camera.mainCamera.near));
		}
		
		
		setOffsets = false;
	}

	void Ipadtouch()
	{

		// Input.touchCount includes touches that are ending, unlike the count in
		// SetFirstTouchOffset; three or more fingers do nothing here.
		int fingerCount = Input.touchCount;
		if(fingerCount == 1)
		{
			Vector2 mousePos = Input.mousePosition;
			Vector3 screenPoint = new Vector3(mousePos.x,mousePos.y,Camera.mainCamera.near);
			Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(screenPoint) + positionOffset;
			// The z is forced to the camera's z plus one, so a dragged item takes that depth
			// whatever it had before.
			pos.z = Camera.main.transform.position.z + 1;
			latePosition = pos;
		}
		else if(fingerCount == 2)
		{
			TwoFingerLogic(Input.touches[0].position,Input.touches[1].position);
		}
	}

	/// <summary>
	/// Returns the accessory under the same root with the greatest z; the search includes this one,
	/// so it never returns null.
	/// </summary>
	DressAssesories GetLowestPriorityDressAssesorie()
	{
		DressAssesories dAssesorie = null;
		
		DressAssesories[] das = myTransform.root.gameObject.GetComponentsInChildren<DressAssesories>();
		
		foreach(DressAssesories da in das)
		{
			if(dAssesorie == null)
			{
				dAssesorie = da;
			}
			else
			{
				if(da.transform.position.z > dAssesorie.transform.position.z)
				{
					dAssesorie = da;
				}
			}
		}
		
		return dAssesorie;
	}

	/// <summary>
	/// Each step moves, then rotates, then scales.
	/// </summary>
	void TwoFingerLogic(Vector2 t1,Vector2 t2)
	{
		
		TwoFingerMovement(t1,t2);
		RotateAroundFingers(t1,t2);
		FingerScale(t1,t2);
	}

	void TwoFingerMovement(Vector2 t1,Vector2 t2)
	{
		Vector2 mousePos = Input.mousePosition;
		Vector3 screenPoint = new Vector3(mousePos.x,mousePos.y,Camera.mainCamera.near);
		Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(screenPoint) + positionOffset;
		pos.z = Camera.main.transform.position.z + 1;
		latePosition = pos;
	}

	void LateUpdate()
	{
		if(Input.touchCount == 2)
		{
			// The factor smoothDeltaTime times 10 moves a fraction of the remaining gap: at 0.02 s
			// per frame the item covers 20% of it each frame.
			myTransform.position = Vector3.Lerp(myTransform.position,latePosition,Time.smoothDeltaTime * 10.0f);
		}
		else
		{
			// In the frame after two fingers become fewer, a miss stops the drag and pins the
			// target to where the item is, so it does not keep easing.
			if(lastFingerC == 2)
			{
				if(IsClicked())
				{
					myTransform.position = Vector3.Lerp(myTransform.position,latePosition,Time.smoothDeltaTime * 10.0f);
				}
				else
				{
					clicked = false;
					latePosition = myTransform.position;
				}
			}
			else
			{
				myTransform.position = Vector3.Lerp(myTransform.position,latePosition,Time.smoothDeltaTime * 10.0f);
			}
		}
		
		if(Input.touchCount == 0)
		{
			if(interActive)
			{
				// currents is filled by the cube collider; its first entry becomes the new holder,
				// and without any entry the item falls instead.
				if(dcc != null && dcc.currents.Count != 0)
				{
					if(dcc.GetComponent<Rigidbody>() != null)
					{
						Destroy(dcc.gameObject.GetComponent<Rigidbody>());
						interActive = false;
						dcc.current = (GameObject)dcc.currents[0];
						dcc.currents.Clear();
						myTransform.parent = dcc.current.transform;
						
						AddDaToThisParentHistoryList(dcc.current,this);
						
						ArrayList l = dam.GetThisParentsHistoryList(dcc.current);
						
						// Placing a fourth item on the same character pops the oldest, lets it
						// fall and restacks the rest.
						if(l.Count > 3)
						{
							DressAssesories da = dam.PopFromBottom(dcc.current);
							da.RemoveWithFallToGroundEffect();
							AdjustDAPositions();
						}
						// Runs after AdjustDAPositions, so items in the history list end with the
						// z set here.
						AdjustAllDressAssesories(dcc.current);
					}
				}
				else
				{
					RemoveWithFallToGroundEffect();
				}
			}
		}
		
		UpdateExSprite();
		
		// Stored last so the next FixedUpdate compares against this frame's count.
		lastFingerC = Input.touchCount;
	}

	/// <summary>
	/// Keeps the target's x and y, sets z to the parent's z plus p and snaps without easing; the
	/// item must have a parent.
	/// </summary>
	public void SetThisPositionAtOnce(int p)
	{
		Vector3 vec3 = latePosition;
		vec3.z = myTransform.parent.position.z + p;
		latePosition = vec3;
		myTransform.position = latePosition;
		Debug.Log("placed item");
	}

	void UpdateExSprite()
	{
		GetComponent<exSprite>().UpdateMesh(gameObject.GetComponent<MeshFilter>().mesh);
		GetComponent<exSprite>().ForceUpdateMesh(gameObject.GetComponent<MeshFilter>().mesh);
	}

	/// <summary>
	/// Disabling the component stops its Update, FixedUpdate and LateUpdate. iTween calls
	/// ReturnToOriginalPositionAfter1Second by name when the drop ends.
	/// </summary>
	public void RemoveWithFallToGroundEffect()
	{
		enabled = false;
		myTransform.parent = null;
		
		iTween.MoveTo(myGameObject,iTween.Hash("x",myTransform.position.x,
		                                       "y",-319.2302f,
		                                       "z",myTransform.position.z,
		                                       "time",0.85f,
		                                       "easetype",iTween.EaseType.easeOutBounce,
		                                       "onComplete","ReturnToOriginalPositionAfter1Second"));
		iTween.RotateTo(myGameObject,iTween.Hash("x",originalRotation.eulerAngles.x,
		                                         "y",originalRotation.eulerAngles.y,
		                                         "z",originalRotation.eulerAngles.z,
		                                         "time",0.84f,
		                                         "easetype",iTween.EaseType.easeOutBounce));
		iTween.ScaleTo(myGameObject,iTween.Hash("x",originalScale.x,
		                                        "y",originalScale.y,
		                                        "z",originalScale.z,
		                                        "time",0.84f,
		                                        "easetype",iTween.EaseType.easeOutBounce));
		
	}

	void AddDaToThisParentHistoryList(GameObject gParent,DressAssesories da)
	{
		dam.AddToList(gParent,da);
	}

	/// <summary>
	/// Searches all accessories under the current root, this one included; the item just popped was
	/// unparented when it started falling, so it is not in the search. The one with the greatest z
	/// goes to parent z −2, this one to −4, the rest to −3.
	/// </summary>
	void AdjustDAPositions()
	{
		DressAssesories farthest = null;
		
		DressAssesories[] das = myTransform.root.gameObject.GetComponentsInChildren<DressAssesories>();
		
		foreach(DressAssesories da in das)
		{
			if(farthest == null)
			{
				farthest = da;
			}
			else
			{
				if(da.transform.position.z > farthest.transform.position.z)
				{
					farthest = da;
				}
			}
		}
		
		farthest.SetThisPositionAtOnce(-2);
		foreach(DressAssesories da in das)
		{
			if(da != farthest)
			{
				if(da != this)
				{
					da.SetThisPositionAtOnce(-3);
				}
			}
		}
		
		SetThisPositionAtOnce(-4);
	}

	/// <summary>
	/// Entry i goes to its parent's z minus (i + 10): for three entries, −10, −11 and −12, so each
	/// later placement sits one unit lower.
	/// </summary>
	void AdjustAllDressAssesories(GameObject currentP)
	{
		ArrayList dl = dam.GetThisParentsHistoryList(currentP);
		for(int i = 0; i < dl.Count;i++)
		{
			DressAssesories da = (DressAssesories)dl[i];
			da.SetThisPositionAtOnce(-(i + 10));
		}
	}

	/// <summary>
	/// Used by the B key in Update. Plays the animation on the object named "LillaG", resets at
	/// once, then hides the item for one second and resets again.
	/// </summary>
	public void GetEatenByLillaG()
	{
		GameObject lillaG = GameObject.Find("LillaG");
		
		lillaG.GetComponentInChildren<DressSimpleAnimation>().PlayAnimation();

		ReturnToOriginalPosition();
		
		StartCoroutine(WaitForSecondsThenReturnToOriginalPosition(1.0f));
		
		clicked = false;
	}
	
	public void ReturnToOriginalPositionAfter1Second()
	{
		
		StartCoroutine(WaitForSecondsThenReturnToOriginalPosition(1.0f));
		
	}

	/// <summary>
	/// Restores the pose cached in SetupScriptReferences, clears the cube collider's holder and
	/// removes its Rigidbody so the next pick-up adds a fresh one.
	/// </summary>
	public void ReturnToOriginalPosition()
	{
		enabled = true;
		myTransform.parent = dam.transform;
		interActive = false;
		latePosition = originalPosition;
		myTransform.position = originalPosition;
		myTransform.rotation = originalRotation;
		lastRotation = myTransform.rotation;
		myTransform.localScale = originalScale;
		dcc.current = null;
		Destroy(dcc.gameObject.GetComponent<Rigidbody>());
	}

	IEnumerator WaitForSecondsThenReturnToOriginalPosition(float secs)
	{
		// Renderers are hidden right away and shown again only after the wait, just before the
		// final reset.
		SetRenderersTo(false);
		
		enabled = true;
		myTransform.parent = dam.transform;
		interActive = false;
		
		yield return new WaitForSeconds(secs);
		SetRenderersTo(true);
		ReturnToOriginalPosition();
	}

	void SetRenderersTo(bool boolean)
	{
		Renderer[] renderers = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers)
		{
			r.enabled = boolean;
		}
	}
	
	/// <summary>
	/// Adds a Rigidbody only if there is none; with every constraint frozen and no gravity, physics
	/// never moves it and the item is moved through its transform.
	/// </summary>
	void AddRigidBody()
	{
		Rigidbody r = dcc.GetComponent<Rigidbody>();
		if(r == null)
		{
			r = dcc.gameObject.AddComponent<Rigidbody>();
			r.constraints = RigidbodyConstraints.FreezeAll;
			r.useGravity = false;
			
			r.mass = 0.0001f;
			r.drag = 0.0f;
			r.angularDrag = 0.0f;
		}
	}

	void CompleteReturnToOriginalPosition()
	{
		myGameObject.renderer.enabled = true;
	}
	
	void RotateAroundFingers(Vector2 t1,Vector2 t2)
	{
		Vector2 diff = t1 - t2;
		
		Quaternion q = Quaternion.AngleAxis(Vector2.Angle(Vector2.right,diff),Vector3.forward);
		if(t1.y < t2.y)
		{
			q = Quaternion.AngleAxis(Vector2.Angle(Vector2.right,diff),-Vector3.forward);
		}
		Quaternion temp = Quaternion.Euler(q.eulerAngles + rotationOffset.eulerAngles);
		// The target is the finger line's rotation plus rotationOffset; with an offset of 30° and
		// fingers at 45° the target is 75°. Slerp eases toward it with factor smoothDeltaTime
		// times 9.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation,temp,Time.smoothDeltaTime * 9.0f);

	}

	void FingerScale(Vector2 t1,Vector2 t2)
	{
		float currentMagnitude = GetDiffMagnitude(t1,t2);
		
		// lastMagnitude is only set in SetFirstTouchOffset, so the ratio is always against the
		// start distance; an unchanged distance leaves the scale alone.
		if(lastMagnitude != currentMagnitude)
		{
			// The scale is the pinch ratio times the starting scale. For example, startScale 0.4 with the
			// fingers going from 100 to 150 px gives 0.6. Results outside 0.15–0.9 are skipped
			// rather than clamped.
			s = startScale * (currentMagnitude/lastMagnitude);

			if(s > minScale && s < maxScale)
			{
				myTransform.localScale = Vector3.Lerp(myTransform.localScale,new Vector3(s,s,s),Time.smoothDeltaTime * 10.0f);
			}
		}
	}

	float GetDiffMagnitude(Vector2 t1,Vector2 t2)
	{
		float diff = Vector2.Distance(t1,t2);
		return diff;
	}
}
