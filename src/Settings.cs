using System;
using UnityEngine;

/// <summary>
/// Game-wide settings and progress. What must last between runs is kept in PlayerPrefs. A new calendar
/// day (the first start of a day) presents the daily activity and hides a new bonus item.
/// </summary>
public static class Settings {

	public const bool IS_LITE_VERSION = false;

	public static float fadeOutTime = 0.5f;
	public static float fadeInTime = 0.5f;
	public static bool transitionInProgress = false;
	public static Language language = Language.sv;
	public static string charactersLocation = string.Empty;
	public static bool presentDailyActivity = false;
	public static string nextLevel = "LogoScreen";

	private static string previous = "LogoScreen";
	private static string lastVisitedRoom = "Room1_Hall";
	private static DateTime date;

	static Settings() {
		today = DateTime.Today;
	}

	/// <summary>
	/// The scene left last; leaving a room also makes it the last visited room.
	/// </summary>
	public static string previousLevel {
		get { return previous; }
		set {
			previous = value;
			if(value.StartsWith("Room"))
				lastVisitedRoom = value;
		}
	}

	/// <summary>
	/// The game's calendar day. It is the system date at start; setting another day starts that day.
	/// </summary>
	public static DateTime today {
		get { return date; }
		set {
			date = value.Date;
			if(PlayerPrefs.GetInt("VV_LastDayPlayed") != GetTodaysDateStamp())
				OnNewDay();
		}
	}

	private static void OnNewDay() {
		PlayerPrefs.SetInt("VV_LastDayPlayed", GetTodaysDateStamp());
		presentDailyActivity = true;
		if(!PlayerPrefs.HasKey("VV_BonusCursesNotFound"))
			BonusItemsManager.InitItemLists();
		BonusItemsManager.SetRandomBonusItem();
	}

	public static DayOfWeek GetWeekDay() {
		return date.DayOfWeek;
	}

	/// <summary>
	/// One number a calendar day, e.g. 20261213.
	/// </summary>
	public static int GetTodaysDateStamp() {
		return date.Year * 10000 + date.Month * 100 + date.Day;
	}

	// The living room has the Christmas tree on Mondays and the birthday decorations on Sundays.
	public static bool IsChristmasDay() {
		return GetWeekDay() == DayOfWeek.Monday;
	}

	public static bool IsBirthday() {
		return GetWeekDay() == DayOfWeek.Sunday;
	}

	public static bool CurrentLevelIsRoom() {
		return Application.loadedLevelName.StartsWith("Room");
	}

	public static string GetLastVisitedRoom() {
		return lastVisitedRoom;
	}

	public static bool HasRoomBeenVisitedBefore(string room) {
		return PlayerPrefs.GetInt("VV_Visited_" + room) == 1;
	}

	public static void RememberVisitingRoom(string room) {
		PlayerPrefs.SetInt("VV_Visited_" + room, 1);
	}

	public static void OnNewGameFound() {
		PlayerPrefs.SetInt("VV_GamesFound", PlayerPrefs.GetInt("VV_GamesFound") + 1);
	}

	/// <summary>
	/// The chest's key is given once, when the cursing and dress-up games have both been found.
	/// </summary>
	public static bool IsItSecretKeyTime() {
		return PlayerPrefs.GetInt("VV_SecretKeyGiven") == 0 && GameTrigger.AllGameObjectGamesFound();
	}

	public static void OnSecretKeyGiven() {
		PlayerPrefs.SetInt("VV_SecretKeyGiven", 1);
	}

	public static bool IsChestLocked() {
		return PlayerPrefs.GetInt("VV_SecretKeyGiven") == 0;
	}
}
