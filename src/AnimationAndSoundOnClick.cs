/*
 * Plays an animation and a sound when a touch that began this frame lands on this object's
 * collider. Awake adds a TouchListener to the main camera if it has none and subscribes OnClick to
 * the TouchManager's began-touch event. OnClick raycasts each began touch, and a hit goes through
 * Clicked, gated by clicklean. Update reopens the gate, and OnDestroy unsubscribes.
 */
using UnityEngine;

public class AnimationAndSoundOnClick : MonoBehaviour {
	
	public AudioClip ac;
	/// <summary>
	/// While true, Clicked ignores hits; Update clears it once the mouse button is up or the touch
	/// count differs from lastTouchCount.
	/// </summary>
	private bool clicklean=false;
	private int lastTouchCount;
	public AnimationClip aniC;
	AudioSource asrc;

	private void Awake()
	{
		asrc=gameObject.AddComponent<AudioSource>();
		TouchListener touchListener = Camera.main.GetComponent<TouchListener>();
		if (touchListener == null)
			Camera.main.gameObject.AddComponent<TouchListener>();	
		TouchManager.Instance.BeganTouchEvent += OnClick;
	}
	protected virtual void OnClick(GenericTouch[] _genericTouches)
	{
		TryClicked(_genericTouches);   
	}

	protected virtual void TryClicked(GenericTouch[] _genericTouches)
	{
		for(int i = 0; i < _genericTouches.Length; i++)
		{
			if(_genericTouches[i].phase == TouchPhase.Began)
			{ 
				// The ray starts at the touch's own position.
				RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(_genericTouches[i].position),1000);
				for(int j = 0; j < hits.Length; j++)
				{
					if(hits[j].collider.gameObject == gameObject)
					{
						Clicked();
						// Returning on the first hit plays the effect at most once per event, even
						// with several touches.
						return;
					}
				}
			}
		}
	}

	protected virtual void Clicked()
	{
		if(!clicklean)
		{
			lastTouchCount=Input.touches.Length;
			clicklean=true;
			AnimateAndPlaySound();
		}

	}

	private void AnimateAndPlaySound()
	{
		// Rewind and Stop first, so a click during playback restarts the animation from its start.
		gameObject.animation.Rewind();
		gameObject.animation.Stop();
		if(aniC==null)
			gameObject.animation.Play();
		else
			gameObject.animation.Play(aniC.name);
		asrc.Stop();
		asrc.clip=ac;
		asrc.Play();
	}
	
	private void Update()
	{
		if(!Input.GetMouseButton(0) || lastTouchCount!=Input.touches.Length)
			clicklean=false;
	}

	protected void OnDestroy()
	{
		TouchManager.Instance.BeganTouchEvent -= OnClick;
	}
}
