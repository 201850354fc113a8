/*
 * Pops a show marker up and back down to display one move. Its id is the number left after
 * removing "ButtonShowmove" from the object's name, parsed with int.Parse.
 */
using UnityEngine;

public class EfraimShow : MonoBehaviour 
{
	private float originalX;
	private float originalY;
	
	private int buttonId = -1;
	
	public void Awake()
	{	
		originalX = transform.localScale.x;
		originalY = transform.localScale.y;
		
		SetId(int.Parse(name.Replace("ButtonShowmove", string.Empty)));
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0f, "easetype", iTween.EaseType.easeInBack));
	}
	
	public void AnimateShow()
	{	
		transform.localScale = new Vector3(0f,0f, transform.localScale.z);
		// On completion this calls AnimateHide, so the marker grows for half a second and then
		// shrinks for another half.
		iTween.ScaleTo(gameObject, iTween.Hash("x", originalX, "y", originalY, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "AnimateHide"));
	}
	
	public void AnimateHide()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
	}
	
	private void SetId(int _buttonId) 
	{
		buttonId = _buttonId;
	}
	
	public int GetId () 
	{
		return buttonId;
	}
}
