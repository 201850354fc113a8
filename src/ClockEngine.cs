using UnityEngine;
using System;

/**
 * Main clock, as in Tick Tock.
 * 
 * This clock is the main clock: it keeps track of the game time via the rotation of its pointers,
 * and decides when the game is won or lost.
 */
public class ClockEngine : MonoBehaviour
{
	// Starting time
	public int startingTime = 10;

	// speed of clock, needs to have a large value for correct game time
	private float clockSpeed = 35f;
	// the position of the clock when not in action
	private Transform myTransform;
	// the smaller pointer
	private Transform small;
	// the bigger pointer
	private Transform big;


	private float rotationMemory = 0;

	private int legacy = 0;
	private int preLegacy = 0;

	/**
     * Starting values so that the clock can be modified in the game later on
     */
	Vector3 originalScale;
	Vector3 originalPosition;

	private float pulsatingTime = 0.3f;
	private float pointerScaleSize = 1.4f;
	private int pulses = 3;
	/**
     * Time within the game-world
     */
	public float gameTimeMillis = 0;
	/**
	 * Scaling factors
	 */
	Vector3 ogScaleHour;
	Vector3 ogScaleMinute;

	public bool stop = false;
	
	private int pulseCount = 0;

	public ClockSounds clockSounds;

	private int explosions = 0;
	private bool fromExplosion = false;
	/**
     * Initializations...
     */
	void Awake()
	{
		myTransform = transform;
		originalPosition = myTransform.position;
		originalScale = myTransform.localScale;
		small = myTransform.FindChild ("Lilla");
		ogScaleHour = small.localScale;
		big = myTransform.FindChild ("Stora");
		ogScaleMinute = big.localScale;
		// The start hour comes from the device clock, overriding the inspector value.
		startingTime = DateTime.Now.TimeOfDay.Hours;
		clockSounds = gameObject.AddComponent<ClockSounds>();
	}

	/**
	 * Called when starting the game, so the clock won't interfere
	 * with the gameplay in the game, not that it should anyway
	 */
	public void HideClockOnSideOffScreen()
	{
		Vector3 newPosition = myTransform.position;
		newPosition.x = newPosition.x + 900f;
		myTransform.position = newPosition;
	}

	/// <summary>
	/// Hours elapsed since the start. legacy already contains startingTime, so this is whole turns
	/// plus startingTime - 12, e.g. start 10 after 3 turns gives 13 - 10 - 2 = 1.
	/// </summary>
	public int GetGameTime()
	{
		return legacy - startingTime + preLegacy;
	}

	public float GameTimeMillis()
	{
		return gameTimeMillis;
	}

	/// <summary>
	/// Resets every counter that GetGameTime reads, so the win check starts again from the given
	/// hour.
	/// </summary>
	public void RestartClockEngine(int clockTimeHour)
	{
		legacy = 0;
		preLegacy = 0;
		rotationMemory = 0;
		startingTime = clockTimeHour;
		gameTimeMillis = 0;
	}

	/// <summary>
	/// Also refreshes preLegacy, which GetGameTime and WinningCondition read, so it must run before
	/// either is used in a tick.
	/// </summary>
	private int LegacyIfNeeded()
	{

		// Calculations are here here so that the game time
		// can be accessed by just calling the engine instead of separately
		// calculating it outside the object
		legacy = (int)(rotationMemory / 360);
		// Integer truncation: 719 degrees of rotationMemory is still 1 whole turn.
		legacy += startingTime;
		preLegacy = startingTime-12;
		return legacy;
	}

	/**
     * Method that updates rotation
     */
	public void Tick()
	{
		// gameTimeMillis sums Time.deltaTime, so it counts seconds despite its name.
		gameTimeMillis += Time.deltaTime;
		// Modify memory
		rotationMemory += clockSpeed * Time.smoothDeltaTime;
		// Rotate once in one direction
		big.Rotate(0, 0, (-clockSpeed*Time.smoothDeltaTime) );
		
		// Variable memory
		Vector3 newRotationValue = big.rotation.eulerAngles;
		// Make a sub-division
		newRotationValue.z =    newRotationValue.z / 12;
		// Rotate the same sub-division as relative to the main clock, also in another direction
		LegacyIfNeeded ();
		// The hour pointer sits at 1/12 of the minute pointer angle, less 30 degrees per hour, so
		// each hour moves it by one twelfth of the dial.
		newRotationValue.z = newRotationValue.z - (30+(30*LegacyIfNeeded()));
		
		// Engine calculations finish
		small.eulerAngles = newRotationValue;
		// Must come after LegacyIfNeeded so the win test sees this tick's hour.
		WinningCondition ();
	}

	/**
     * Update run ? heh !
     */
	void Update()
	{
		if (!stop) 
		{

			Tick();
		}
	}
	/**
     * Should the bouncers been sleeping for to long, the game is over !
     */
	void WinningCondition()
	{
		// Winning needs exactly 7 under this formula; with a start hour of 10, 7 = turns - 2, so 9
		// full turns.
		if (legacy-startingTime+preLegacy == 7) 
		{
			// Win !
			Camera.main.GetComponent<StayAwakeMain>().GameWon();
			stop = true;
		} else if (Camera.main.gameObject.GetComponent<StayAwakeMain>().players != null && Camera.main.gameObject.GetComponent<StayAwakeMain>().players.transform.GetChildCount() == 1)
		{
			// Lose !
			Camera.main.GetComponent<StayAwakeMain>().GameLost();
			
			stop = true;
			// Stop is set before the move so Update no longer ticks during the end animation.
			GetToTheCenterOfTheScreen();
			

		}
	}
	
	/**
	* Method to be called when all the units are moving
	**/
	public void IndicateAllUnitsGo()
	{
		pulseCount = 0;
		PulsatePointersUp();
	}
	
	/**
	 * Pulsate the pointers together with the object
	 **/
	private void PulsatePointersUp()
	{
		// Runs pulses up-and-down cycles through iTween onComplete callbacks, then starts the
		// game; the count is reset so the next call starts fresh.
		if(pulseCount<pulses)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", pulsatingTime, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "PulsatePointersDown"));
			iTween.ScaleTo(small.gameObject, iTween.Hash("x", ogScaleHour.x*pointerScaleSize, "y", ogScaleHour.y*pointerScaleSize, "z", ogScaleHour.z*pointerScaleSize, "time", pulsatingTime, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ScaleTo(big.gameObject, iTween.Hash("x", ogScaleMinute.x*pointerScaleSize, "y", ogScaleMinute.y*pointerScaleSize, "z", ogScaleMinute.z*pointerScaleSize, "time", pulsatingTime, "easetype", iTween.EaseType.easeInOutSine));
			pulseCount++;
		}
		else
		{
			pulseCount = 0;
			Camera.main.gameObject.GetComponent<StayAwakeMain>().CallBackFromClockStartGame();
			
		}
	}

	private void PulsatePointersDown()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", pulsatingTime, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "PulsatePointersUp"));
		iTween.ScaleTo(small.gameObject, iTween.Hash("x", ogScaleHour.x, "y", ogScaleHour.y, "z", ogScaleHour.z, "time", pulsatingTime, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ScaleTo(big.gameObject, iTween.Hash("x", ogScaleMinute.x, "y", ogScaleMinute.y, "z", ogScaleMinute.z, "time", pulsatingTime, "easetype", iTween.EaseType.easeInOutSine));
	}

	private void GetToTheCenterOfTheScreen()
	{
		Vector3 targetCenterLoc = Camera.main.ScreenToWorldPoint( new Vector3(Screen.width/2, Screen.height/2, Camera.main.near+5)); 
		targetCenterLoc.z = -59;
		iTween.MoveTo(gameObject, iTween.Hash("x", targetCenterLoc.x, "y", targetCenterLoc.y, "z", targetCenterLoc.z, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x*3f, "y", originalScale.y*3f, "z", originalScale.z*3f, "time", 1f, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "PulsateDown"));
	}

	public void GoToOriginalPosition()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));

	}
	private void GoBackToOriginalPosition()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 1f, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "CallShowReplayButtonFromStayAwakeMainOnMainCamera"));
	}

	private void CallShowReplayButtonFromStayAwakeMainOnMainCamera()
	{
		fromExplosion = false;
		explosions = 0;
		Camera.main.gameObject.GetComponent<StayAwakeMain>().ShowReplayButton();
	}

	/**
     * And BANG !
     */
	public void GetToTheCenterOfTheScreenAndExplode(int expls)
	{
		// Also sets pulses, so later pointer pulsing uses this count too.
		explosions = expls;
		pulses = expls;
		Vector3 targetCenterLoc = Camera.main.ScreenToWorldPoint( new Vector3(Screen.width/2, Screen.height/2, Camera.main.near+5)); 
		targetCenterLoc.z = -59;
		iTween.MoveTo(gameObject, iTween.Hash("x", targetCenterLoc.x, "y", targetCenterLoc.y, "z", targetCenterLoc.z, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x*1.5, "y", originalScale.y*1.5, "z", originalScale.z*1.5, "time", 1f, "easetype", iTween.EaseType.easeInOutSine, 
		                                       "onComplete", "Explode"));
	}

	private void Explode()
	{
		fromExplosion = true;
		PulsateUp();
		myTransform.FindChild("Explosion").gameObject.GetComponent<ClockExplosion>().Explode (explosions);
	}
	
	public void ExplosionCallBackReturnToOriginalPosition()
	{
		// Call back after explosion object has finished
		iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "delay", 4-explosions, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveTo(gameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z,  "delay", 4-explosions, "time", 1f, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "CallShowReplayButtonFromStayAwakeMainOnMainCamera"));
	}

	private void PulsateUp()
	{
		if(pulseCount<pulses)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x*3f, "y", originalScale.y*3f, "z", originalScale.z*3f, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "PulsateDown"));
			pulseCount++;
		}
		else
		{
			pulseCount = 0;
			// After an explosion the return trip comes from
			// ExplosionCallBackReturnToOriginalPosition instead, so it is skipped here.
			if(!fromExplosion)
			{
				GoBackToOriginalPosition();
				ScaleToOriginalScale();
			}
		}
	}

	public void ScaleToOriginalScale()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
	}
	
	private void PulsateDown()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", originalScale.x*2, "y", originalScale.y*2, "z", originalScale.z*2, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "PulsateUp"));
	}
}
