/*
 * Note for one weekday. At Start it hides currentBg's renderer unless Settings reports that day,
 * and hides normalBg's renderer when it does.
 */
using UnityEngine;
using System;

public class WeekdayNote : MonoBehaviour {

	public GameObject normalBg;
	public GameObject currentBg;

	public TextMesh dayText;
	public DayOfWeek day;

	// Use this for initialization
	void Start () {
	
		SetAppearance();
	}

	void SetAppearance()
	{
		if(Settings.GetWeekDay() != day)
		{
			currentBg.renderer.enabled = false;
		}else{
			normalBg.renderer.enabled = false;
		}
	}
}
