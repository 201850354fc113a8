/*
 * A cup whose fill level is the local height of its content child. Fill raises that level each
 * frame that a PouringGrabby pours into it. The first liquid poured sets the cup's type. Passing
 * MAX_LIQUID starts an overflow: the cup locks, the full sprite shows, and after a delay the
 * sprite fades and the cup unlocks. ResetStates empties the stored values.
 */
using System.Collections;
using UnityEngine;

public class ContainerGrabby : Grabby {
	private exSpriteAnimation _contentAnimation;
	private exSpriteAnimation _fullAnimation;
	private GameObject _fullObject;
	public Transform _contentTransform;
	private LiquidType _liquidType;
	private bool isOverfilled;
	/// <summary>
	/// The level runs 32 units, from MIN_LIQUID to MAX_LIQUID. At FILL_SPEED 20 per second, an
	/// empty cup fills after about 1.6 seconds of pouring, or about 0.33 per frame at 60 fps.
	/// </summary>
	public float currentLiquidLevel = MIN_LIQUID;
	public const float MIN_LIQUID = -3f;
	public const float MAX_LIQUID = 29f;
	private const float FILL_SPEED = 20f;
	private const float DRINK_SPEED = 20f;
	public LiquidType LiquidType{
		get{ return _liquidType; }
	}
	
	protected override void Start()
	{
		base.Start();
		_contentTransform = trans.FindChild(TeaPartyController.CUP_CONTAINER_NAME);
		_contentAnimation = _contentTransform.gameObject.GetComponent<exSpriteAnimation>();
		_contentTransform.localPosition = new Vector3(_contentTransform.localPosition.x,
		                                              MIN_LIQUID,
		                                              _contentTransform.localPosition.z);
		_fullObject = trans.FindChild(TeaPartyController.CUP_FULL_NAME).gameObject;
		_fullAnimation = _fullObject.GetComponent<exSpriteAnimation>();
		iTween.Init(_fullObject);
	}
	public bool Fill(LiquidType fillingLiquid, PouringGrabby pouringGrabby)
	{
		bool accepted = false;
		// Returns false while overfilled, so pours are refused until AfterResetOverfill clears the
		// flag.
		if(!isOverfilled)
		{
			// Only an empty cup takes the incoming liquid's type. Later pours of another liquid
			// are still accepted but keep the first type.
			if(_liquidType == LiquidType.Empty)
			{
				_liquidType = fillingLiquid;
				if(_liquidType == LiquidType.Coffee)
				{
					_contentAnimation.Stop();
				}
				else{
					_contentAnimation.Play(TeaPartyController.CONTENT_LEMONADE_ANIMATION);
				}
			}
			accepted = true;
			float finalLiquidLevel = currentLiquidLevel + FILL_SPEED * Time.deltaTime;
			if(finalLiquidLevel > MAX_LIQUID)
			{
				currentLiquidLevel = MAX_LIQUID;
				// The stored level clamps to MAX_LIQUID, but the content is not moved here;
				// ResetOverfill moves it 1.5 seconds later.
				Overfill();
			}
			else
			{
				currentLiquidLevel = finalLiquidLevel;
				UpdateLiquidLevel(currentLiquidLevel);
			}
		}
		return accepted;
	}
	private void Overfill()
	{
		isOverfilled = true;
		state = GrabbyState.Inactive;
		if(_liquidType == LiquidType.Coffee)
		{
			_fullAnimation.Play(TeaPartyController.FULL_COFFEE_ANIMATION);
		}
		else
		{
			_fullAnimation.Play(TeaPartyController.FULL_LEMONADE_ANIMATION);
		}
		GameController.PlaySound(SFX.GetSFX("UnlocalizedSounds/Effects/Pour_too_much_coffee"));
		StartCoroutine(ResetOverfill());
	}
	private IEnumerator ResetOverfill()
	{
		yield return new WaitForSeconds(1.5f);
		UpdateLiquidLevel(MAX_LIQUID);
		// When the one-second fade ends, iTween calls AfterResetOverfill on _gameObject.
		iTween.FadeTo(_fullObject, iTween.Hash("alpha", 0f,
		                                       "time", 1f,
		                                       "oncomplete", "AfterResetOverfill",
		                                       "oncompletetarget", _gameObject));
	}
	public void UpdateLiquidLevel(float liquidLevel)
	{
		_contentTransform.localPosition = new Vector3(_contentTransform.localPosition.x,
		                                              liquidLevel,
		                                              _contentTransform.localPosition.z);
	}
	private void AfterResetOverfill()
	{
		isOverfilled = false;
		_fullAnimation.Stop();
		state = GrabbyState.Idle;
		// Alpha is restored at once so the full sprite is visible again at the next overflow.
		iTween.FadeTo(_fullObject, iTween.Hash("alpha", 1f, "time", 0f));
	}
	public void ResetStates()
	{
		// Only the stored values reset. The content child keeps its position until
		// UpdateLiquidLevel runs again.
		_liquidType = LiquidType.Empty;
		isOverfilled = false;
		currentLiquidLevel = MIN_LIQUID;
	}
}
