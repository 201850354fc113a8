/*
 * Keeps an enlarged click collider on its juggle object's x and y while holding z near the camera.
 */
using UnityEngine;

public class JuggleClickCollider : MonoBehaviour 
{
	public	Transform	juggleObject;
	Transform	myTransform;
	float		nearCameraZ;
	void Start () 
	{
		myTransform		=	transform;
		myTransform.localScale	*=	1.5f;
		nearCameraZ		=	Camera.main.transform.position.z;
		// z becomes the camera's z plus the renderer's depth along z.
		nearCameraZ		+=	myTransform.gameObject.renderer.bounds.max.z - myTransform.gameObject.renderer.bounds.min.z;
	}
	
	void LateUpdate()
	{
		// Runs in LateUpdate so it follows the object's position after that frame's movement.
		Vector3 adjustPosition	=	juggleObject.position;
		adjustPosition.z		=	nearCameraZ;
		myTransform.position	=	adjustPosition;
	}
}
