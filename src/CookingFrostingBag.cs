using UnityEngine;

/// <summary>
/// A frosting bag: once chosen, a press on a cookie frosts it in the bag's colour; a press on a shape or
/// another bag hands over to that one.
/// </summary>
public class CookingFrostingBag : MonoBehaviour {

	private string state = "chooseAble";
	private CookingFrostingBagManager cfbm;
	private Vector3 originalPosition;
	private bool pressed;

	private void Awake() {
		cfbm = transform.parent.GetComponent<CookingFrostingBagManager>();
		originalPosition = transform.position;
	}

	private void Start() {
		if(collider == null)
			gameObject.AddComponent<BoxCollider>();
	}

	private void Update() {
		if(!Input.GetMouseButton(0)) {
			pressed = false;
			return;
		}
		if(pressed || !state.Equals("choosen"))
			return;
		pressed = true;
		RaycastHit hit;
		if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000f))
			return;
		CookingCookie cookie = hit.collider.GetComponentInChildren<CookingCookie>();
		if(cookie == null && hit.collider.transform.parent != null)
			cookie = hit.collider.transform.parent.GetComponent<CookingCookie>();
		CookingShape shape = hit.collider.GetComponent<CookingShape>();
		CookingFrostingBag bag = hit.collider.GetComponent<CookingFrostingBag>();
		if(cookie != null) {
			GameObject frosting = cookie.transform.FindChild("Frosting").gameObject;
			frosting.renderer.enabled = true;
			frosting.GetComponent<exSprite>().color = GetComponent<exSprite>().color;
		}
		else if(shape != null) {
			MakeChooseAble();
			shape.MakeChoosen();
			shape.GoToChoosenShapePosition();
		}
		else if(bag != null && bag != this) {
			MakeChooseAble();
			bag.MakeChoosen();
			bag.GoToChoosenShapePosition();
		}
	}

	public void MakeChoosen() {
		state = "choosen";
		cfbm.frostingBags[gameObject] = state;
		// The shape's own press that chose this bag must not frost at once.
		pressed = true;
	}

	private void MakeChooseAble() {
		state = "chooseAble";
		cfbm.frostingBags[gameObject] = state;
		iTween.MoveTo(gameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine));
	}

	public void GoToChoosenShapePosition() {
		Vector3 p = cfbm.csm.choosenShapePosition.position;
		iTween.MoveTo(gameObject, iTween.Hash("x", p.x, "y", p.y, "z", p.z, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine));
	}
}
