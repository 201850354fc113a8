using UnityEngine;
using System.Collections;

public class A0016_VVICON : MonoBehaviour 
{
	public Camera myCamera;

	// Use this for initialization
	void Start () 
	{
		AutoPlace();
	}

	void AutoPlace()
	{
		// Margin is in world units, so it only matches pixels when orthographicSize equals half
		// the screen height.
		float MARGIN = 88;
		
		// Calculate the current screen ratio
		float ratio = (float)Screen.width / Screen.height;
		
		// The screen width is half of the vertical size multiplied by the screen ratio
		float rightX = myCamera.orthographicSize * ratio;
		
		// Our x position to the left of that will be the screen width minus the margin
		float x = (rightX - MARGIN);

		// Top is taken as negative orthographicSize, so this camera's world y grows downward.
		float topY = -myCamera.orthographicSize;
		
		// Our y position is trivial.  We want it to be the margin below the TOP of the screen
		// BECAUSE remember the top is negative...that's why we have -
		float y = (topY + MARGIN);

		transform.position = new Vector3(x, y, myCamera.transform.position.z + 1);
	}

	public float SwallowObject(GameObject obj)
	{
		StartCoroutine(SwallowRoutine(obj));
		// The returned 2.0 matches the RotateAdd duration, while the Slerp loop itself ends once t
		// reaches 1, about a second.
		return 2.0f;
	}

	IEnumerator SwallowRoutine(GameObject obj)
	{
		Vector3 startPos = obj.transform.position;
		Vector3 endPos = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);

		// Slerp swings around the origin, so both ends are made relative to a centre one unit
		// below their midpoint to get a curved path instead of a straight line.
		Vector3 center = (startPos + endPos) / 2;			// Center of circle
		center -= new Vector3(0,1,0);				// bottom of the parabola
		startPos -= center;
		endPos -= center;
		
		AudioClip sound = SFX.GetSFX("UnlocalizedSounds/Effects/Hitta nytt spel_2");
		AudioSource.PlayClipAtPoint(sound, Vector3.zero);

		float t = 0;
		iTween.RotateAdd(obj, new Vector3(0,0,360), 2.0f);
		while (t < 1)
		{
			// Interpolate lerp between startPos and endPos taking 't' seconds to fuse them together
			// and add the center of our circle

			Vector3 newPos = Vector3.Slerp (startPos, endPos, t);
			newPos += center;

			obj.transform.position = newPos;
			obj.transform.localScale = Vector3.Lerp( Vector3.one, Vector3.zero, t);

			yield return null;

			// t advances after the yield, so the first frame draws the object at full size at its
			// start position.
			t += Time.smoothDeltaTime;
		}

		sound = SFX.GetSFX("UnlocalizedSounds/Effects/Dough_land");
		AudioSource.PlayClipAtPoint(sound, Vector3.zero);		
		// The shake runs on this icon, not on the swallowed object, which is left at scale zero.
		iTween.ShakePosition (gameObject, new Vector3(0,5,0), 1.0f);
	}

}
