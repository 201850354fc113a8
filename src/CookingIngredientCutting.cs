using UnityEngine;

/// <summary>
/// An ingredient that is cut and dropped into the bowl whole: pick it up, let go above the bowl, and it goes
/// into the recipe at once (the quickest tint) while a new one takes its place.
/// </summary>
public class CookingIngredientCutting : MonoBehaviour {

	public Color iColor;

	private string state = "chooseAble";
	private CookingMain cookingMain;
	private CookingRecepie cRecepie;
	private Vector3 originalPosition;

	private void Start() {
		cookingMain = Camera.main.GetComponent<CookingMain>();
		cRecepie = GameObject.Find("CookingRecepie").GetComponent<CookingRecepie>();
		originalPosition = transform.position;
		cookingMain.ingredients[gameObject] = state;
		if(collider == null)
			gameObject.AddComponent<BoxCollider>();
	}

	private void Update() {
		if(state.Equals("chooseAble")) {
			RaycastHit hit;
			if(Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000f)
			   && hit.collider.gameObject == gameObject && cookingMain.CanHavePermissionToInteract())
				SetState("choosen");
		}
		else if(Input.GetMouseButton(0)) {
			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(p.x, p.y, originalPosition.z);
		}
		else if(IsAboveBowl()) {
			cRecepie.FindAdd(gameObject.name, new Color(iColor.r, iColor.g, iColor.b, 250));
			cookingMain.ingredients.Remove(gameObject);
			cookingMain.InstantiateIngredient(gameObject.name, iColor);
			Destroy(gameObject);
		}
		else {
			SetState("chooseAble");
			iTween.MoveTo(gameObject, originalPosition, 0.35f);
		}
	}

	private bool IsAboveBowl() {
		foreach(RaycastHit hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000f))
			if(hit.collider.name.StartsWith("AboveBowl"))
				return true;
		return false;
	}

	private void SetState(string newState) {
		state = newState;
		cookingMain.ingredients[gameObject] = state;
	}
}
