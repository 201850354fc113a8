using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stamped cookie: it grows while the press is held, and in the oven shows the recipe's ingredients one
/// piece at a time, from its ingredient groups (children named as the ingredients, e.g. "Nails").
/// </summary>
public class CookingCookie : MonoBehaviour {

	private const float startSize = 0.3f;
	private const float growSpeed = 1.5f;

	private Vector3 fullScale;
	private float depth;
	private List<Renderer> piecesToShow = new List<Renderer>();
	private int ingredientCount = 0;

	private static readonly string[] ingredientGroups = { "Froglegs", "Flowers", "Gunpowder", "Nails", "Sprinkles", "Fruit", "Raisins", "Almonds" };

	// A new cookie is plain dough: no frosting and none of the ingredients show yet.
	private void Awake() {
		fullScale = transform.localScale;
		depth = transform.position.z;
		transform.localScale = fullScale * startSize;
		transform.FindChild("Frosting").renderer.enabled = false;
		foreach(string name in ingredientGroups) {
			Transform group = transform.FindChild(name);
			if(group != null)
				foreach(Transform piece in group)
					piece.renderer.enabled = false;
		}
	}

	/// <summary>
	/// True while it grew this frame; it stops at its full size.
	/// </summary>
	public bool Grow() {
		if(transform.localScale.x >= fullScale.x)
			return false;
		transform.localScale = Vector3.MoveTowards(transform.localScale, fullScale, fullScale.magnitude * growSpeed * Time.deltaTime);
		return true;
	}

	public void DoughieEffect() {
		iTween.PunchScale(gameObject, transform.localScale * 0.2f, 0.5f);
	}

	/// <summary>
	/// A piece dragged from the dough is a whole cookie, so it takes its full size; a bigger cookie is drawn in
	/// front of a smaller one.
	/// </summary>
	public void SetPositionDependentOnScale() {
		transform.localScale = fullScale;
		DoughieEffect();
		transform.position = new Vector3(transform.position.x, transform.position.y, depth - transform.localScale.x);
	}

	/// <summary>
	/// Readies the pieces of each ingredient group that the recipe holds.
	/// </summary>
	public void GrowIngredients() {
		piecesToShow.Clear();
		ingredientCount = 0;
		CookingRecepie recepie = GameObject.Find("CookingRecepie").GetComponent<CookingRecepie>();
		foreach(string ingredient in recepie.recepie.Keys) {
			Transform group = transform.FindChild(ingredient);
			if(group == null)
				continue;
			ingredientCount++;
			foreach(Transform piece in group)
				if(!piece.renderer.enabled)
					piecesToShow.Add(piece.renderer);
		}
	}

	public int GetIngredientCount() {
		return ingredientCount;
	}

	/// <summary>
	/// Shows one more piece, and the children in the oven react; false when all are shown.
	/// </summary>
	public bool FindIngredientAndGrowIt() {
		if(piecesToShow.Count == 0)
			return false;
		int i = Random.Range(0, piecesToShow.Count);
		Renderer piece = piecesToShow[i];
		piecesToShow.RemoveAt(i);
		piece.enabled = true;
		iTween.ScaleFrom(piece.gameObject, Vector3.zero, 0.5f);
		CookingPt2Main main = Camera.main.GetComponent<CookingPt2Main>();
		if(main != null) {
			switch(Random.Range(0, 3)) {
				case 0: main.PlayAnnikaComment(); break;
				case 1: main.PlayPippiComment(); break;
				default: main.PlayTommyComment(); break;
			}
		}
		return true;
	}

	public void MoveToHere(Vector3 target, float delay) {
		iTween.MoveTo(gameObject, iTween.Hash("x", target.x, "y", target.y, "z", target.z, "delay", delay, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
	}
}
