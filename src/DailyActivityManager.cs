/*
 * Hides every activity trigger except the one for the current weekday, with indices running from
 * Monday as 0 through Sunday as 6.
 */
using UnityEngine;

public class DailyActivityManager : MonoBehaviour {

    public GameObject[] activityTriggers;


    void Start() {

		StartDailyActivity();		
    }
    
	
	public void StartDailyActivity() {

		switch(Settings.GetWeekDay()) {
			
		case System.DayOfWeek.Monday:
			ShowOnlyTodaysTrigger(0);
			break;
		case System.DayOfWeek.Tuesday:
			ShowOnlyTodaysTrigger(1);
			break;
		case System.DayOfWeek.Wednesday:
			ShowOnlyTodaysTrigger(2);
			break;
		case System.DayOfWeek.Thursday:
			ShowOnlyTodaysTrigger(3);
			break;
		case System.DayOfWeek.Friday:
			ShowOnlyTodaysTrigger(4);
			break;
		case System.DayOfWeek.Saturday:
			ShowOnlyTodaysTrigger(5);
			break;
		case System.DayOfWeek.Sunday:
			ShowOnlyTodaysTrigger(6);
			break;
		}
	}

    public void ShowOnlyTodaysTrigger(int todaysTriggerIndex) {
        
		for(int i = 0; i < activityTriggers.Length; i++) {
			if(i != todaysTriggerIndex) {
				// Only the other triggers are deactivated. Today's trigger is never activated
				// here, so it must already be active in the scene. An index past the array's end
				// hides all of them.
				activityTriggers[i].SetActiveRecursively(false);
			}
		}
    }
}
