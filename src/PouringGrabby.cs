/*
 * A pot or jug that is dragged over a cup to pour. StartPouring claims an idle ContainerGrabby and
 * tweens into a pour pose beside it. When that tween ends, PlayPourAnimation switches to Pouring
 * and Update fills the cup every frame. StopPouring frees the cup and sets Returning, and Update
 * then glides the pot back under the finger before touch-following resumes.
 */
using UnityEngine;

public class PouringGrabby : Grabby {
	private string pourTweenName;
	ContainerGrabby targetContainer;
	exSpriteAnimation containerAnimation;
	exSpriteAnimation liquidAnimation;
	LiquidType _containedLiquid;
	public PourState _pourState;
	Vector3 _pouringPointOffset;
	AudioSource loopingAudioSource;
	private static readonly Vector3 pouringCoffeeOffset = Vector3.right * 79f + Vector3.up * 121f;
	private static readonly Vector3 pouringLemonadeOffset = Vector3.right * 75f + Vector3.up * 116f;
	
	protected override void Start()
	{
		base.Start();
		// Any name other than COFFEE_POT is treated as lemonade.
		if(gameObject.name == TeaPartyController.COFFEE_POT)
		{
			_containedLiquid = LiquidType.Coffee;
		}
		else
		{
			_containedLiquid = LiquidType.Lemonade;
		}
		containerAnimation = gameObject.GetComponent<exSpriteAnimation>();
		liquidAnimation = trans.GetChild(0).gameObject.GetComponent<exSpriteAnimation>();
		pourTweenName = "pourTween" + _gameObject.name;
		
		_pouringPointOffset = _gameObject.transform.FindChild("PouringPoint").position;
		float dist = Vector3.Distance(_pouringPointOffset, _gameObject.transform.position);
		// Normalizing and rescaling by the distance gives back the plain difference: the vector
		// from the pot's origin to its PouringPoint child.
		_pouringPointOffset = (_pouringPointOffset - _gameObject.transform.position).normalized * dist;
		loopingAudioSource = _gameObject.AddComponent<AudioSource>();
		loopingAudioSource.loop = true;
		loopingAudioSource.clip = SFX.GetSFX("UnlocalizedSounds/Effects/Pour_coffee_loop");
	}
	void Update()
	{
		if(_pourState == PourState.Returning)
		{
			ReturnToTouch();
		}
		else if(_pourState == PourState.Pouring)
		{
			// Fill's result is ignored, so a refused fill during an overflow just lets the pour
			// animation keep playing.
			targetContainer.Fill(_containedLiquid, this);
		}
	}
	private void ReturnToTouch()
	{
		Vector3 touch = Camera.main.ScreenToWorldPoint(lastKnownTouch.position);
		touch.z = trans.position.z;
		touch += grabbedOffset;
		// Glides at 1000 units per second, so a pot 300 units away is back in about 0.3 seconds.
		// Within 10 units it goes Idle and normal following resumes.
		if(Vector3.Distance(trans.position, touch) > 10f)
		{
			trans.position = Vector3.MoveTowards(trans.position, touch, 1000f * Time.deltaTime);
		}
		else
		{
			_pourState = PourState.Idle;
		}
	}
	public void StartPouring(GameObject target, GenericTouch touch)
	{
		bool shouldStopPouring = false;
		if(_pourState == PourState.Idle)
		{
			ContainerGrabby targetGrabby = target.GetComponent<ContainerGrabby>();
			// Claiming marks the cup Inactive, so no other pot can start on it and it cannot be
			// grabbed while it fills.
			if( targetGrabby != null && targetGrabby.state == GrabbyState.Idle)
			{
				targetGrabby.state = GrabbyState.Inactive;
				targetContainer = targetGrabby;
				
				_pourState = PourState.ReadyingToPour;
				Vector3 targetWorldPosition = new Vector3(target.transform.position.x,
				                                          target.transform.position.y,
				                                          trans.position.z);
				
				// The pose is a fixed offset up and to the right of the cup, slightly different
				// for each liquid.
				if(_containedLiquid == LiquidType.Coffee)
				{
					targetWorldPosition += pouringCoffeeOffset;
				}
				else
				{
					targetWorldPosition += pouringLemonadeOffset;
				}
				
				iTween.MoveTo(_gameObject, iTween.Hash("name", pourTweenName,
				                                       "position", targetWorldPosition,
				                                       "time", 0.5f,
				                                       "oncomplete", "PlayPourAnimation",
				                                       "easetype", iTween.EaseType.easeOutSine));
			}
			else
			{
				shouldStopPouring = true;
			}
		}
		// Moving over another cup, or off any cup, ends a pour in progress. Staying over the same
		// cup changes nothing here.
		if(targetContainer != target.GetComponent<ContainerGrabby>())
		{
			shouldStopPouring = true;
		}
		
		if(shouldStopPouring)
		{
			StopPouring();
			// Once StopPouring has set Returning, this call only records the touch and leaves the
			// glide to Update.
			MoveWithTouchOffset(touch);
		}
	}
	public override void MoveWithTouchOffset(GenericTouch touch)
	{
		lastKnownTouch = touch;
		// The touch is still recorded so that ReturnToTouch aims at the finger's latest position.
		if(_pourState != PourState.Returning)
		{
			base.MoveWithTouchOffset(touch);
		}
	}
	private void StartFollowTouchAgain()
	{
		_pourState = PourState.Idle;
	}
	private void PlayPourAnimation()
	{
		// iTween calls this when the move into the pour pose finishes.
		_pourState = PourState.Pouring;
		loopingAudioSource.Play();
		if(_containedLiquid == LiquidType.Coffee)
		{
			containerAnimation.Play(TeaPartyController.COFFEE_POT_POURING_ANIMATION);
			liquidAnimation.Play(TeaPartyController.COFFEE_POT_POURING_LIQUID_ANIMATION);
		}
		else
		{
			containerAnimation.Play(TeaPartyController.LEMONADE_JUG_POURING_ANIMATION);
			liquidAnimation.Play(TeaPartyController.LEMONADE_JUG_POURING_LIQUID_ANIMATION);
		}
	}
	public void StopPouring()
	{
		if(_pourState == PourState.Pouring)
		{
			loopingAudioSource.Stop();
			containerAnimation.Stop();
			liquidAnimation.Stop();
			iTween.Stop(_gameObject);
			if(targetContainer != null)
			{
				targetContainer.state = GrabbyState.Idle;
				targetContainer = null;
			}
			// Update now glides the pot back to the finger instead of jumping there.
			_pourState = PourState.Returning;
		}
		else if(_pourState == PourState.ReadyingToPour && targetContainer != null)
		{
			// The move into the pour pose stops too, so it never starts a pour with no cup.
			iTween.Stop(_gameObject);
			targetContainer.state = GrabbyState.Idle;
			targetContainer = null;
			_pourState = PourState.Idle;
		}
	}
	public override void ReleaseObject()
	{
		StopPouring();
		// Forced to Idle so that Update does not glide toward the finger while the base tween
		// carries the pot home.
		_pourState = PourState.Idle;
		base.ReleaseObject();
	}
	public Vector3 GetTouchPointWithPourPointOffsetAsWorldPoint(GenericTouch touch)
	{
		lastKnownTouch = touch;
		Vector3 touchPoint = Camera.main.ScreenToWorldPoint(touch.position);
		touchPoint += grabbedOffset;
		// The result is where the PouringPoint would sit if the pot followed this touch: finger
		// plus grab offset plus pour-point offset.
		touchPoint += _pouringPointOffset;
		touchPoint.z = trans.position.z;
		return touchPoint;
	}
	void OnDrawGizmos()
	{
		Gizmos.DrawCube(GetTouchPointWithPourPointOffsetAsWorldPoint(lastKnownTouch), Vector3.one * 20f);
	}
}
