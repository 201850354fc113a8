/*
 * Keeps the renderer hidden through five end-of-frame waits, then shows it and sets its position
 * from the orthographic main camera's size and the screen aspect.
 */
using UnityEngine;
using System.Collections;

public class AutoPlaceIconBackground : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(WaitForSomeFramesThenStartUp());
	}
	
	private IEnumerator WaitForSomeFramesThenStartUp()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		gameObject.renderer.enabled = true;
		AutoPlace();
	}
	
	private void AutoPlace()
	{
		float aspect = (float)Screen.width / Screen.height;
		float screenWidth = Camera.main.orthographicSize * aspect;
		
		// The centre sits one half-size in from the view's right edge and bottom, and the +1 and
		// -1 then push the object one unit past both edges.
		float newPosX = screenWidth - renderer.bounds.extents.x + 1;
		float newPosY = -Camera.main.orthographicSize + renderer.bounds.extents.y - 1;
		
		transform.position = new Vector3(newPosX, newPosY, Camera.main.transform.position.z + 8.1f);
	}

}
