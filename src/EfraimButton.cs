/*
 * A round dance-move button whose id comes from its object name. It flashes a highlighted sprite
 * for a second, re-enters from its starting position, and falls off screen. Clicks animate only
 * while activated.
 */
using UnityEngine;
using System.Collections;

public class EfraimButton : GeneralRoundButton {
	private exSprite buttonSprite;
	
	private int buttonId = -1;
	private bool activated;
	private float xPos;
	private float yPos;


	protected override void Awake ()
	{
		buttonSprite = GetComponent<exSprite>();
		xPos = transform.position.x;
		yPos = transform.position.y;
		// For example "ButtonDancemove3" gives id 3; a name with other text makes int.Parse throw.
		SetId(int.Parse(name.Replace("ButtonDancemove", string.Empty)));
		base.Awake();
	}

	private void SetId(int _buttonId)
	{
		buttonId = _buttonId;
	}

	public void SetActivated(bool _activated)
	{
		activated = _activated;
	}

	public int GetId()
	{
		return buttonId;
	}

	public void ShowDisplayedMove()
	{
		StartCoroutine("ShowDisplayedMoveAnimation");
	}

	IEnumerator ShowDisplayedMoveAnimation()
	{
		// Swaps to the sprite named with a trailing "b" for one second, then back.
		buttonSprite.SetSprite(buttonSprite.atlas, buttonSprite.atlas.GetIndexByName(name + "b") , false);
		yield return new WaitForSeconds(1);
		buttonSprite.SetSprite(buttonSprite.atlas, buttonSprite.atlas.GetIndexByName(name) , false);
	}

	public void AnimateShow(float _delay = 0)
	{
		// Resets to the Awake position first, so a button that fell out can animate back in.
		transform.position = new Vector3(xPos, yPos, transform.position.z);
		AnimateShow(_delay, 1);
	}
	


	protected override void Clicked()
	{
		if(activated)
		{
			AnimateClicked();

		}
	}
	protected override void OnDestroy()
	{
		// Stopped by name, which works because the coroutine was started by the same string.
		StopCoroutine("ShowDisplayedMoveAnimation");
		base.OnDestroy();
	}
	
	public void FallOut()
	{
		// Drops to one screen height below zero with a random 0 to 0.5 s delay, so a row of
		// buttons falls out staggered.
		iTween.MoveTo(gameObject, iTween.Hash( "y", General.GetScrHeight()*-1, "delay", UnityEngine.Random.Range(0f, 0.5f), "time", 1.5f, "easetype", iTween.EaseType.easeInOutQuint));
	}
}
