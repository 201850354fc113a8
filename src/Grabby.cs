/*
 * Base behaviour for draggable objects: GrabObject lifts an idle or returning object to a fixed
 * depth, MoveWithTouchOffset follows the finger while keeping the grab offset, and ReleaseObject
 * tweens the object back to where it stood at Start. The state field gates each step, and
 * ContainerGrabby and PouringGrabby lock cups by setting it to Inactive.
 */
using UnityEngine;
public class Grabby : MonoBehaviour {
	public const float GRABBED_OBJECT_Z = -2000f;
	public const float RELEASED_OBJECT_OFFSET = -1950f;
	protected string releaseTweenName;
	public GameObject _gameObject;
	public Vector3 originalPosition;
	public Transform trans;
	public GrabbyState state;
	protected Vector3 grabbedOffset = Vector3.zero;
	protected GenericTouch lastKnownTouch;
	protected virtual void Start()
	{
		originalPosition = gameObject.transform.position;
		trans = transform;
		_gameObject = gameObject;
		releaseTweenName = "releaseTween" + gameObject.name;
		iTween.Init(gameObject);
	}
	public GameObject GrabObject(GenericTouch touch)
	{
		// Grabbing a Returning object stops its return tween, so it can be caught mid-flight. Any
		// other state returns null.
		if(state == GrabbyState.Idle || state == GrabbyState.Returning)
		{
			state = GrabbyState.Grabbed;
			lastKnownTouch = touch;
			iTween.Stop(_gameObject);
			trans.position = new Vector3(trans.position.x, trans.position.y, GRABBED_OBJECT_Z);
			Vector3 touchInWorld = Camera.main.ScreenToWorldPoint(touch.position);
			touchInWorld.z = trans.position.z;
			float dist = Vector3.Distance(touchInWorld, trans.position);
			// This equals position minus touch. An object at (100,50) touched at (90,40) gets
			// offset (10,10), and a later touch at (200,200) places it at (210,210).
			grabbedOffset = (trans.position - touchInWorld).normalized * dist;
			return _gameObject;
		}
		return null;
	}
	public virtual void ReleaseObject()
	{
		// Inactive objects ignore release, which keeps an overflowing cup or a cup being poured
		// into in place.
		if(state != GrabbyState.Inactive)
		{
			state = GrabbyState.Returning;
			iTween.Stop(_gameObject);
			trans.position = new Vector3(trans.position.x, trans.position.y, RELEASED_OBJECT_OFFSET);
			Vector3 targetOrigin = new Vector3(originalPosition.x, originalPosition.y, RELEASED_OBJECT_OFFSET);
			iTween.MoveTo(_gameObject, iTween.Hash("name", releaseTweenName,
			                                       "position", targetOrigin,
			                                       "time", 0.5f,
			                                       "oncomplete", "ArrivedToOrigin",
			                                       "easetype", iTween.EaseType.easeInOutSine));
			grabbedOffset = Vector3.zero;
		}
	}
	private void ArrivedToOrigin()
	{
		// Snaps to the exact start position, including its original depth, because the tween ran
		// at RELEASED_OBJECT_OFFSET.
		trans.position = originalPosition;
		state = GrabbyState.Idle;
	}
	public virtual void MoveWithTouchOffset(GenericTouch touch)
	{
		lastKnownTouch = touch;
		Vector3 touchInWorld = Camera.main.ScreenToWorldPoint(touch.position);
		touchInWorld.z = trans.position.z;
		touchInWorld += grabbedOffset;
		trans.position = touchInWorld;
	}
	public Vector3 GetTouchPointAsWorldPoint(GenericTouch touch)
	{
		lastKnownTouch = touch;
		Vector3 touchPoint = Camera.main.ScreenToWorldPoint(touch.position);
		touchPoint.z = trans.position.z;
		return touchPoint;
	}
}
