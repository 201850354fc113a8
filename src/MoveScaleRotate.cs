/*
 * Lets touches that raycast onto this object drag it in the x-y plane, and records baselines for
 * two-finger rotate and scale. It subscribes to TouchManager's GeneralTouchEvent in Start and
 * unsubscribes in OnDestroy. Up to two finger ids are tracked. A move by a single held finger
 * translates the object. When two fingers are held, moves only store the latest touches in touch1
 * and touch2, which Rotate and Scale read.
 */
using UnityEngine;

public class MoveScaleRotate : MonoBehaviour 
{
	GenericTouch touch1, touch2;
	Vector3 lastPos;
	float lastDistance;
	float lastAngle;
	Transform myTransform;
	GameObject myGameObject;
	/// <summary>
	/// -1 means the slot is free; otherwise it holds the fingerId of a touch that began on this
	/// object.
	/// </summary>
	private int finger1 = -1;
	private int finger2 = -1;
	
	void Start()
	{
		myGameObject = gameObject;
		myTransform = transform;
		TouchManager.Instance.GeneralTouchEvent += OnTouch;
		lastRotation = myTransform.rotation;
	}

	public Quaternion lastRotation = new Quaternion();
	private Quaternion rotationOffset = new Quaternion();

	public void OnTouch (GenericTouch[] genericTouches)
	{
		foreach(GenericTouch touch in genericTouches)
		{
			switch (touch.phase) 
			{
			case TouchPhase.Began:
				if(RaycastMagic.Instance.RaycastScene(touch) as GameObject == gameObject)
				{
					// Returns 1 or 2 for the slot filled, or 0 when both slots are taken, so a
					// third finger is ignored.
					int toReturn = AssignTouchToFinger(touch);
					if(toReturn == 1)
					{
						// Pulls the object 2 units toward the camera while a first finger holds it;
						// it goes back when that finger lifts.
						transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-2);
					 	// World point of the first finger; Move measures its deltas from here, and
					 	// the second finger's distance and angle baselines are taken against it.
					 	lastPos = Camera.main.ScreenToWorldPoint(touch.position);
					}
					else if(toReturn == 2)
					{
						// Reads Input.touches[0] and [1] directly, so two raw touches must exist
						// at this moment.
						SetInitialRotationVars();
						Vector3 toPos = Camera.main.ScreenToWorldPoint(touch.position);
						lastDistance = GetDistance(toPos);
						lastAngle = GetAngle(lastPos, toPos);
					}
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				DisconnectTouchFromFinger(touch);
				break;
			case TouchPhase.Moved:
			{
				if(finger1>=0 && finger2< 0)
				{
					if(touch.fingerId == finger1)
					{
						Move(Camera.main.ScreenToWorldPoint(touch.position));
					}
				}
				else if(finger1 >= 0 && finger2 >= 0)
				{
					if(touch.fingerId == finger1)
					{
						touch1 = touch;
					}
					else if(touch.fingerId == finger2)
					{
						touch2 = touch;
					}
				}
				break;
			}
			}
		}
	}

	float GetDistance(Vector3 toPoint)
	{
		return (toPoint - lastPos).magnitude;
	}

	float GetAngle(Vector3 point1, Vector3 point2)
	{
		float xd = Mathf.Abs(point1.x-point2.x);
		float yd = Mathf.Abs(point1.y-point2.y);
		// Uses absolute differences, so the result is in radians between 0 and π/2 whatever the
		// direction. For example, dx=2 and dy=2 gives π/4. Equal x values give infinity and π/2;
		// identical points give 0/0, which is NaN.
		float angle = Mathf.Atan(yd/xd);
		return angle;
	}


	void Rotate()
	{
		float angle = GetAngle(Camera.main.ScreenToWorldPoint(touch1.position), Camera.main.ScreenToWorldPoint(touch2.position));
		float anglediff = angle-lastAngle;
		transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z + anglediff);
		lastAngle = angle;
	}

	void RotateAroundFingers()
	{
		//Calculate the quaternion from the first touch to the second one
		Vector2 posOne = Input.touches[0].position;
		Vector2 posTwo = Input.touches[1].position;
		
		Vector2 diff = posOne - posTwo;
		
		// Vector2.Angle is unsigned, from 0 to 180, so the axis is flipped when the first touch is
		// lower to tell the two directions apart.
		Quaternion rot = Quaternion.AngleAxis(Vector2.Angle(Vector2.right , diff), Vector3.forward);
		
		if(posOne.y < posTwo.y)
			rot = Quaternion.AngleAxis(Vector2.Angle(Vector2.right , diff), -Vector3.forward);

		Quaternion rotation = Quaternion.Euler(rot.eulerAngles + rotationOffset.eulerAngles);

		// Rotate me slowly towards the target
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotation, Time.smoothDeltaTime * 9);
	}

	void SetInitialRotationVars()
	{
		Vector2 posOne = Input.touches[0].position;
		Vector2 posTwo = Input.touches[1].position;
		
		Vector2 diff = posOne - posTwo;
		
		lastRotation = Quaternion.AngleAxis(Vector2.Angle(Vector2.right , diff), Vector3.forward);
		
		if(posOne.y < posTwo.y)
			lastRotation = Quaternion.AngleAxis(Vector2.Angle(Vector2.right , diff), -Vector3.forward);


		// Offset between the object's rotation and the finger line, added back in
		// RotateAroundFingers so the object keeps its starting angle.
		rotationOffset = Quaternion.Euler(myTransform.rotation.eulerAngles - lastRotation.eulerAngles);
	}

	void Scale()
	{
		Vector3 toPoint = Camera.main.ScreenToWorldPoint(touch2.position) - Camera.main.ScreenToWorldPoint(touch1.position);
		// Ratio of the new finger spacing to the previous one, compounded each call. A spacing of
		// 3 after 2 scales by 1.5.
		float distanceDiff = (toPoint.magnitude/lastDistance);
		transform.localScale = distanceDiff * transform.localScale;
		lastDistance = toPoint.magnitude;
	}

	void Move(Vector3 toPos)
	{
		float x = toPos.x - lastPos.x;
		float y = toPos.y - lastPos.y;
		transform.Translate(new Vector3(x,y,0),Space.World);
		lastPos = toPos;
	}

	int AssignTouchToFinger(GenericTouch touch)
	{
		if(finger1<0)
		{
			finger1 = touch.fingerId;
			return 1;
		}
		
		if(finger2<0)
		{
			finger2 = touch.fingerId;
			return 2;
		}
		
		return 0;
	}
	
	void DisconnectTouchFromFinger(GenericTouch touch)
	{
		if(touch.fingerId == finger1)
		{		
			finger1 = -1;
			// Undoes the 2-unit pull toward the camera. Only the first finger's release does this.
			transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+2);
		}
		else if(touch.fingerId == finger2)
		{
			finger2 = -1;		
		}
	}

	/// <summary>
	/// Runs two passes over the touches, counting hits to size the array and then filling it, so
	/// each touch is raycast twice.
	/// </summary>
	GenericTouch[] GetTouchesForGameOBject(GameObject obj, GenericTouch[] touchList)
	{
		int count = 0;
		foreach(GenericTouch touch in touchList)
		{
			if(RaycastMagic.Instance.RaycastScene(touch) as GameObject ==  obj)
				count++;
		}

		GenericTouch[] toReturn = new GenericTouch[count];

		int i = 0;
		foreach(GenericTouch touch in touchList)
		{
			if(RaycastMagic.Instance.RaycastScene(touch) as GameObject ==  obj)
			{
				toReturn[i] = touch;
				i++;
			}
		}
		return toReturn;
	}
	
	void OnDestroy()
	{
		// Removes the handler so the manager's event no longer calls into this destroyed object.
		TouchManager.Instance.GeneralTouchEvent -= OnTouch;
	}

}
