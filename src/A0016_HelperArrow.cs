using UnityEngine;

/// <summary>
/// A0016_ helper arrow.
/// </summary>
public class A0016_HelperArrow : MonoBehaviour
{
	private Transform pippiPivot;
	private float xOffset;
	
	/// <summary>
	/// Called once at beginning.
	/// </summary>
	void Start () 
	{
		pippiPivot = GameObject.Find("Pippi_Pivot").transform;
		
		// The name decides the side. Any arrow not named "Right_Help_Arrow" sits 2 units to the
		// left.
		if (transform.name == "Right_Help_Arrow")
		{
			xOffset = 2f;
		}
		else
		{
			xOffset = -2f;
		}
		
		gameObject.renderer.enabled = false;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () 
	{
		// Follows the pivot each frame and keeps its own depth.
		transform.position = new Vector3(pippiPivot.position.x + xOffset, pippiPivot.position.y, transform.position.z);
	}
}
