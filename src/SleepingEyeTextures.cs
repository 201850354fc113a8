using UnityEngine;

/// <summary>
/// Only holds three eye textures set in the inspector; this class has no logic.
/// </summary>
public class SleepingEyeTextures : MonoBehaviour {

	/**
	 * A horrible and uncustom-izable way of renderin
	 * It was too late that the graphich designer noticed
	 * ahe animations had been modified after the creature design 
	 * stage. He then attempted to modify it quickly, which led to
	 * the code being updated too....
	 */
	public Texture eye1;
	public Texture eye2;
	public Texture eye3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
