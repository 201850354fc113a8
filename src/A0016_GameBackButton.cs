using UnityEngine;

/// <summary>
/// A0016_ game back button.
/// </summary>
public class A0016_GameBackButton : MonoBehaviour {
	public GoBackTo backTo;
	public Camera myCamera;
	private Transition transition;
	private bool isEnabled = true;
	private bool placeLeft = true;
	
	/// <summary>
	/// Called at first frame.
	/// </summary>
    void Start () {
		// Hook up transition component
		SetUpTransition();
		// Place at intial position
		if (placeLeft)
		{
			ShowLeft();
		}
		else
		{
			ShowRight();
		}
	}

	/// <summary>
	/// Shows the back button left.
	/// </summary>
	/// <param name='_delay'>
	/// _delay.
	/// </param>
	public void ShowLeft(float _delay = 0.5f)
	{
		print("show left " + gameObject.name);
		// Corner of the screen's top-left in world space for an orthographic camera; z of 0 is
		// enough because depth does not change x or y there.
		float  x = myCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
		float y = myCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
		print("x: " + x + " y: " + y);
		if (myCamera.isOrthoGraphic)
		{
			// Starts the button off screen, up and to the left, so the tween slides it into the
			// corner. The _delay argument is not used; the delay is always 0.5 s.
			transform.position = new Vector3(x - 200, y + 150, transform.position.z);
			iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
		}
		else
		{
			// A perspective camera needs the button's depth to map the screen corner onto its
			// plane, otherwise x and y shrink toward the camera.
			x = myCamera.ScreenToWorldPoint(new Vector3(0, 0, transform.localPosition.z)).x;
			y = myCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, transform.localPosition.z)).y;
			// The collider size puts the button just outside the corner, so it needs a collider to
			// be attached.
			transform.position = new Vector3(x - collider.bounds.size.x, y + collider.bounds.size.y, transform.position.z);
			iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
		}
		
	}

	/// <summary>
	/// Shows the back button right.
	/// </summary>
	/// <param name='_delay'>
	/// _delay.
	/// </param>
	public void ShowRight(float _delay = 0.5f)
	{
		print("show right " + gameObject.name);
		float x = General.GetScrEastPoint();
		float y = General.GetScrNorthPoint();

		// Starts the button to the right of and above the screen's top-right corner, then slides
		// it in.
		transform.position = new Vector3(x + 200, y + 150, transform.position.z);
		iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
	}
	
	/// <summary>
	/// Called every frame.
	/// </summary>
	void Update () {
		// Runs on every frame while the button is held; the touch branch counts only TouchPhase.Began
		// and the mouse branch only the press.
		if (Input.GetMouseButton(0)) 
		{
			TryClicked();
		}
	}
	
	/// <summary>
	/// Tries the clicked.
	/// </summary>
	private void TryClicked()
	{
		// On touch devices only new touches count. Otherwise the mouse position is used.
		if (Input.touches.Length != 0)
		{
			for (int i = 0; i < Input.touches.Length; i++)
			{
				if (Input.touches[i].phase == TouchPhase.Began)
				{
					RaycastHit hit;
					Ray ray = myCamera.ScreenPointToRay(Input.touches[i].position);
					// Only a ray that hits this object's own collider counts. Hits on other
					// colliders are ignored.
					if (Physics.Raycast(ray, out hit, 1000) && hit.collider && gameObject == hit.collider.gameObject)
					{
						AnimateClicked();
						break;
					}
				}
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 1000) && hit.collider && gameObject == hit.collider.gameObject)
			{
				AnimateClicked();
			}
		}
	}
	
	/// <summary>
	/// Animates when being clicked.
	/// </summary>
	private void AnimateClicked()
	{
		// isEnabled is set here but nothing shown reads it, so later clicks still start the
		// animation again.
		isEnabled = false;
		iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(-0.5f, -0.5f, -0.5f), "time", 0.5f, "OnComplete", "AnimateClickedDone"));
	}
	
	/// <summary>
	/// Called after AnimateClicked is complete.
	/// </summary>
	private void AnimateClickedDone()
	{
		// A game menu visit goes back to the menu. Otherwise the room depends on the walking
		// direction, the same choice TransistAfter makes.
		if (Settings.previousLevel.Equals("GameMenu"))
		{
			transition.gotoScene = Settings.previousLevel;
			transition.Transit(false);
		}
		else if (Camera.main.gameObject.GetComponent<A0016_GameController>().GetFromLeftToRightBool())
		{
			transition.gotoScene = "Room7_Attic1";
			transition.Transit(false);
		}
		else
		{
			transition.gotoScene = "Room8_Attic2";
			transition.Transit(false);
		}
	}
	
	/// <summary>
	/// Sets up the portal transition.
	/// </summary>
	private void SetUpTransition()
	{
		transition = GetComponent<Transition>();
		transition.TransitOnClick(false);
		// Only LogoScreen moves the button to the right. The other cases keep the default left
		// placement.
		switch (backTo)
		{
			case GoBackTo.LogoScreen:
				transition.gotoScene = "LogoScreen";
				placeLeft = false;
				break;
			case GoBackTo.PreviousLevel:
				transition.gotoScene = Settings.previousLevel;
				break;
			case GoBackTo.PreviousRoom:
				transition.gotoScene = Settings.GetLastVisitedRoom();
				break;
		}
	}
}
