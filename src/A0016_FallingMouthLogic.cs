/*
 * Keeps this object's renderer visibility matching its parent's renderer, copying it in
 * FixedUpdate, Update and LateUpdate.
 */
using UnityEngine;

public class A0016_FallingMouthLogic : MonoBehaviour 
{
	void Aake()
	{
		gameObject.renderer.enabled = false;
	}	
	
	/// <summary>
	/// The parent and both renderers must exist, or these accesses throw every frame.
	/// </summary>
	void FixedUpdate()
	{	
		if(transform.parent.gameObject.renderer.enabled){
			gameObject.renderer.enabled = true;
		}
		else{
			gameObject.renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(transform.parent.gameObject.renderer.enabled){
			gameObject.renderer.enabled = true;
		}
		else{
			gameObject.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// LateUpdate runs after all Update calls, so a change to the parent made during Update is
	/// matched before rendering.
	/// </summary>
	void LateUpdate(){
		if(transform.parent.gameObject.renderer.enabled){
			gameObject.renderer.enabled = true;
		}
		else{
			gameObject.renderer.enabled = false;
		}
	}
}
