/*
 * Multiplier badge that hangs below its parent plate and shows "x" followed by a number on a child
 * sprite font. A value above zero slides it down from the parent by height. Zero or less slides it
 * back up to the parent's y. The text is the only place the value is stored, so GetMultiplier and
 * IncreaseMultiplier read it back by stripping the "x" and parsing.
 */
using UnityEngine;

public class ScoreMultiplierPlate : MonoBehaviour {

	exSpriteFont multiplierFont;

	Transform myTransform;
	GameObject myGameObject;

	float height;

	public ScoreMultiplierPlate()
	{

	}


	void Awake()
	{
		multiplierFont = transform.GetChild(0).GetComponent<exSpriteFont>();
		myTransform = transform;
		myGameObject = gameObject;

		// Height is 84.5% of the sprite's rendered height, so when shown the top 15.5% stays at
		// the parent's y.
		height = (myGameObject.renderer.bounds.max.y - myGameObject.renderer.bounds.min.y) * 0.845f;
		Reset();
	}

	Vector3 GetPositionParentBind()
	{
		Vector3 pos = myTransform.position;
		// Only x follows the parent. The current y is kept, so the slide starts from where the
		// badge already is.
		pos.x = myTransform.parent.position.x;
		return pos;
	}

	public void Show()
	{
		myTransform.position = GetPositionParentBind();

		iTween.MoveTo(myGameObject
		              , iTween.Hash("x", myTransform.parent.position.x
		              , "y", myTransform.parent.position.y - height
		              , "time", 1.5f
		              , "easetype", iTween.EaseType.easeOutExpo));
	}

	void Hide()
	{
		iTween.MoveTo(myGameObject
		              , iTween.Hash("x", myTransform.parent.position.x
		              , "y", myTransform.parent.position.y
		              , "time", 1.5f
		              , "easetype", iTween.EaseType.easeOutExpo));
	}

	public void SetMultiplier(int _multiplier)
	{
		if(_multiplier > 0)
		{
			Show();
		}else{
			Hide();
		}

		multiplierFont.text = "x" + _multiplier.ToString();
	}

	public void IncreaseMultiplier(int _multiplier = 1)
	{
		if(GetMultiplier() == 0 && _multiplier > 0)
		{
			Show();
		}

		multiplierFont.text = "x" +( int.Parse(multiplierFont.text.Trim("x".ToCharArray())) + _multiplier).ToString();

		// For example, "x1" decreased by 1 becomes "x0", and the badge slides back up.
		if(GetMultiplier() < 1)
		{
			Hide();
		}
	}

	public int GetMultiplier()
	{
		return int.Parse(multiplierFont.text.Replace("x", string.Empty));
	}

	public void Reset()
	{
		// Reset can run before Awake has found the font and the transform, so nothing is touched
		// until it has.
		if(multiplierFont != null)
		{
			// Reset writes "0" with no "x"; both the Trim and the Replace parse paths still read
			// it as 0.
			multiplierFont.text = "0";
			Hide();
		}
	}

}
