/*
 * Destroys the bubble holder object, taking its bubble child with it.
 */
using UnityEngine;

public class BubbleContainer : MonoBehaviour {
	
	public void destroyObject()
	{
		Destroy(gameObject);
	}
}
