using UnityEngine;

/// <summary>
/// Class which controls the sleeping bouncer,
/// legs, and eyes, seperately.
/// </summary>
public class SleepingBouncer : MonoBehaviour 
{
	// Init the stuff
	Transform myTransform;

	GameObject myGameObject;

	Vector3 originalPosition;
	// Studies show that infinitely bouncing eyes
	// are more frightening than just barely perceived bounces
	private float verticaly = 25;
	private float verticaltime = 1.65f;

	public string id = string.Empty;

	// Use this for initialization
	void Start ()
	{
		myGameObject = gameObject;
		myTransform = transform;
		originalPosition = myTransform.position;
		// The object is renamed to its id, so an empty id leaves it unnamed.
		myGameObject.name = id;
		SetOriginalPositionDependingOnId(id);
		SwayUp();
	}

	/// <summary>
	/// Ids 0 to 3 move the rest height; any other id keeps the scene position.
	/// </summary>
	private void SetOriginalPositionDependingOnId(string id)
	{
		if(id == string.Empty + 0)
		{
			originalPosition.y = originalPosition.y + 45;
		}
		else if(id == string.Empty + 1)
		{
			originalPosition.y = originalPosition.y - 15;
		}
		else if(id == string.Empty + 2)
		{
			originalPosition.y = originalPosition.y + 55;
		}
		else if(id == string.Empty + 3)
		{
			originalPosition.y = originalPosition.y + 5;
		}
	}
	/// <summary>
	/// Sways the bouncer's eyes up once.
	/// </summary>
	private void SwayUp()
	{
		// SwayUp and SwayDown call each other through onComplete, so the sway never stops once
		// started; z stays where it is.
		iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y-verticaly, "z", myTransform.position.z, 
		                                        "time", verticaltime, 
		                                        "easetype", iTween.EaseType.easeInOutSine,
		                                        "onComplete", "SwayDown"));

	}
	
	/// <summary>
	/// Sways the bouncer's eyes down once.
	/// </summary>
	private void SwayDown()
	{
		iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y+verticaly, "z", myTransform.position.z,
		                                        "time", verticaltime,
		                                        "easetype", iTween.EaseType.easeInOutSine,
		                                        "onComplete", "SwayUp"));
	}
	
	void Update () {
	
	}
}
