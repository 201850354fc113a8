/*
 * Places the background once at Start so that its right and bottom edges each overhang the
 * orthographic camera view by one unit.
 */
using UnityEngine;

public class A0016_AutoplaceBg : MonoBehaviour 
{
	public Camera myCamera;
	
	// Use this for initialization
	void Start () 
	{
		AutoPlace();
	}
	
	void AutoPlace()
	{
		// For example, 1920x1080 with orthographicSize 5 gives xEdge 8.89, the half-width of the
		// view.
		float camRatio = (float)Screen.width/Screen.height;
		float xEdge = myCamera.orthographicSize * camRatio;
		
		float xPos = xEdge - renderer.bounds.extents.x + 1;
		float yPos = -myCamera.orthographicSize + renderer.bounds.extents.y - 1;
		
		transform.position= new Vector3(xPos,yPos,myCamera.transform.position.z + 1.1f);
			
	}
	
}
