/*
 * Pulses this object between two colors without end: StartColor and EndColor each start an iTween
 * color fade and name the other as its onComplete, so each fade starts the next one.
 */
using UnityEngine;

public class ColorBlink : MonoBehaviour 
{
	private GameObject myGameObject;
	public Color startColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	public Color endColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public float blinkSpeed = 0.75f;
	
	void Start ()
	{
		myGameObject = gameObject;
		StartColor();
	}
	
	void StartColor()
	{
		// blinkSpeed is the length of one fade, so at the default of 0.75 a full cycle takes 1.5
		// seconds.
		iTween.ColorTo( myGameObject, iTween.Hash(
		"r", startColor.r, 
		"g", startColor.g, 
		"b", startColor.b, 
		"a", startColor.a,
		"time", blinkSpeed, 
		"easetype", iTween.EaseType.easeInOutSine, 
		"onComplete", "EndColor") );
	}
	
	void EndColor()
	{
		iTween.ColorTo( myGameObject, iTween.Hash(
		"r", endColor.r, 
		"g", endColor.g, 
		"b", endColor.b, 
		"a", endColor.a,
		"time", blinkSpeed, 
		"easetype", iTween.EaseType.easeInOutSine,
		"onComplete", "StartColor") );
	}
	
	void Update () 
	{
		
	}
}
