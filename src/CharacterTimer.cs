/*
 * Spawns a copy of the CharacterTimer resource prefab as a child at this object's position, tints
 * its text magenta, and rewrites that text every frame from the public time field.
 */
using UnityEngine;

public class CharacterTimer : MonoBehaviour {

	GameObject text3d;
	TextMesh timeText;

	public float time = 7777.7f;



	// Use this for initialization
	void Start () {
		text3d = (GameObject)Resources.Load ("CharacterTimer");
		text3d = (GameObject) Object.Instantiate(text3d);
		text3d.transform.parent = transform;
		text3d.transform.position = transform.position;
		timeText  = text3d.GetComponent<TextMesh>();
		timeText.text = "" + 0;
		timeText.renderer.material.color = Color.magenta;
		// Materials in a higher render queue draw later, so this text is drawn after lower-queued
		// materials.
		timeText.renderer.material.renderQueue = 10000;
	}
	
	// Update is called once per frame
	void Update () {
		timeText.text = "" +time;
	}
}
