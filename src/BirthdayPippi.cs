/*
 * Pippi's draggable head. While movable, a mouse press on the drag area starts a drag that keeps
 * the head under the cursor at its own depth until release. Any trigger contact is forwarded to
 * the sweet's DoHit. The face methods play head animations for BirthdayMain.
 */
using UnityEngine;

public class BirthdayPippi : MonoBehaviour {

	private bool mouseIsDown;
	private bool isMovable;

	private GameObject face;
	private GameObject pippiDragArea;

	private void Start()
	{
		face = transform.FindChild("Pippi/Head").gameObject;

		
		pippiDragArea = transform.FindChild("PippiDragArea").gameObject;
	}
	
	private void Update()
	{
		if(isMovable)
		{
			if(Input.GetMouseButtonDown(0))
			{
				HitDetectMouse();
			}
			else if(Input.GetMouseButtonUp(0))
			{
				mouseIsDown = false;
			}
		
			if(mouseIsDown == true)
			{
				Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				float myDepth = transform.position.z;
				transform.position = new Vector3(position.x, position.y, myDepth);
			}
		}
	}
	
	private void HitDetectMouse()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Every hit up to 1000 units away is checked, so the drag area counts even when other
		// colliders are in front of it.
		RaycastHit[] hitList = Physics.RaycastAll(ray, 1000);

		for(int j = 0; j < hitList.Length; j++) 
		{
			if(hitList[j].collider.gameObject == pippiDragArea) 
			{
				mouseIsDown = true;
				break;
			}
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		// The entering object is taken to carry a BirthdayFalling component.
		other.gameObject.GetComponent<BirthdayFalling>().DoHit();
	}
	

	public void SetMovable(bool _isMovable)
	{
		isMovable = _isMovable;
	}

	public void AnimateMouth(bool _animate)
	{
		if(_animate)
		{
			face.GetComponent<Animation>().Play("SpeakBirthday");
		}
		else
		{
			// Stops the talking animation through AnimationHelper rather than through the
			// Animation component.
			face.GetComponent<AnimationHelper>().StopEx2dAnimation(0);
		}
	}
	
	public void FaceFavorite()
	{
	}

	public void FaceGood()
	{
		face.GetComponent<Animation>().Play("EatingHead");
	}
	
	public void FaceHit()
	{
		face.GetComponent<Animation>().Play("KnasHead");
	}
}
