/*
 * Adds room decorations based on the weekday that Settings reports. Monday adds a ChristmasTree
 * and ChristmasDecorations, Sunday adds BirthdayDecorations, and other days add nothing.
 */
using UnityEngine;
using System;

public class LivingRoomDecorationsManager : MonoBehaviour
{
    void Start ()
    {
        Decorate ();
    }

    public void Decorate ()
    {               
        DayOfWeek day = Settings.GetWeekDay();
        GameObject decorations = null;
        switch (day) {
        case DayOfWeek.Monday:
            GameObject prefab = (GameObject)Resources.Load("ChristmasTree");
            Instantiate (prefab);

            decorations = (GameObject)Resources.Load("ChristmasDecorations");
            break;
        case DayOfWeek.Tuesday:
            break;
        case DayOfWeek.Wednesday:
            break;
        case DayOfWeek.Thursday:
            break;
        case DayOfWeek.Friday:
            break;
        case DayOfWeek.Saturday:
            break;
        case DayOfWeek.Sunday:
            decorations = (GameObject)Resources.Load("BirthdayDecorations");
            break;
        }

        // Each call adds new instances, and nothing added earlier is removed.
        if (decorations != null) {
            Instantiate (decorations);
        }
    }
}
