using System.Collections;
using UnityEngine;

/// <summary>
/// A dough piece dropped off the tray goes back into the dough.
/// </summary>
public class CookingDoughPieceReturnToDough : MonoBehaviour {

	public Transform dough;
	public CookingShapeManager csm;

	private IEnumerator Start() {
		iTween.MoveTo(gameObject, dough.position, 0.35f);
		yield return new WaitForSeconds(0.35f);
		csm.SackDough();
		Destroy(gameObject);
	}
}
