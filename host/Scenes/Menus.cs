/*
 * Builds the menu-side scenes. The logo screen has buttons that lead to the intro, the hall and
 * the game menu. The intro is a camera-driven film with a skip button. The game menu lays out one
 * icon per game plus one note per weekday. Transit holds only the loader for the next scene.
 */
using System;
using UnityEngine;

namespace Host
{
	// The logo screen, the intro film, the game menu and the loading scene between scenes.
	public static class Menus
	{
		public static void LogoScreen()
		{
			GameObject cam = Hub.Camera();
			// Two logo frames for the logo.
			Build.Sprite("Logo", cam, 0, 150, 100, 500, 250, "LogoSE", "LogoDE");
			Hub.Clickable("SettingsButton", cam, 0, -250, 100, 100, 100);
			Hub.Clickable("IntroButton", cam, 0, -120, 100, 100, 100).Add<Transition>(t => t.gotoScene = "Intro");
			Hub.Clickable("PlayButton", cam, 0, -150, 100, 100, 100).Add<Transition>(t => t.gotoScene = "Room1_Hall");
			Hub.Clickable("GameMenuButton", cam, 250, -150, 100, 100, 100).Add<Transition>(t => t.gotoScene = "GameMenu");
			cam.Add<MenuGUILogic>();
		}

		public static void Intro()
		{
			GameObject cam = Hub.Camera();
			cam.Anim("CameraMovement0", "CameraMovement1", "CameraMovement2", "CameraMovement3", "CameraMovement4", "CameraMovement5", "CameraMovement6");
			Hub.Clickable("SkipButton", cam, 400, 300, 80, 80, 100).Add<Transition>(t => t.gotoScene = "Room1_Hall");
			Hub.BackButton(cam, GoBackTo.LogoScreen);
			GameObject group = Build.Obj("PippiGroup", cam, 0, 0, 100);
			Hub.Character("Pippi", CharacterID.Pippi, group, 0, -150);
			cam.Add<IntroSceneAnimator>();
		}

		public static void GameMenu()
		{
			Hub.Camera();
			// An icon for each game of GamesList, and for the sweets game, which the menu does not count.
			string[] games = new System.Collections.Generic.List<string>(Hub.Games) { "BirthdayCandy" }.ToArray();
			for (int i = 0; i < games.Length; i++)
			{
				// Seven icons per row, 130 apart in x and 150 apart in y. For example, i = 8 gives
				// column 1 (x -260) and row 1 (y 100).
				GameObject holder = Build.Obj("_GameIcon_" + games[i], null, -390 + (i % 7) * 130, 250 - (i / 7) * 150, 0);
				// This is -1 for a game that is not in Hub.Daily.
				int daily = Array.IndexOf(Hub.Daily, games[i]);
				GameObject frame = Build.Obj("Frame", holder);
				GameObject silhouette = Build.Sprite("Silhouette", frame, 0, 0, 1, 110, 110);
				GameObject icon = Hub.Clickable("Icon", frame, 0, 0, 110, 110);
				// Coins and HideSeek have no scene of their own, so their icons open the room that
				// holds their trigger. Every other game opens the scene of the same name.
				string scene = games[i] == "Coins" ? "Room2_stairs" : games[i] == "HideSeek" ? "Room7_Attic1" : games[i];
				icon.Add<Transition>(t => t.gotoScene = scene);
				// The day is (index + 1) % 7. Daily index 0 gives Monday and index 6 gives Sunday.
				// A game with no daily index (-1) gives Sunday, with isDailyActivity false.
				icon.Add<GameIcon>(g => { g.silhouette = silhouette; g.isCoinBag = scene == "Room2_stairs"; g.isDailyActivity = daily >= 0; g.activeOnDay = (DayOfWeek)((daily + 1) % 7); });
			}
			foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
			{
				// Notes are placed by the enum value, from Sunday (0) at x -390 to Saturday (6) at
				// x 390.
				GameObject note = Build.Obj("WeekdayNote" + day, null, -390 + (int)day * 130, -300, 0);
				GameObject normal = Build.Sprite("NormalBg", note, 0, 0, 0, 110, 60);
				GameObject current = Build.Sprite("CurrentBg", note, 0, 0, 0, 110, 60);
				TextMesh text = Build.Obj("DayText", note, 0, 0, -1).Add<TextMesh>(t => t.text = day.ToString());
				note.Add<WeekdayNote>(w => { w.day = day; w.normalBg = normal; w.currentBg = current; w.dayText = text; });
			}
			Hub.InfoButton();
			Hub.BackButton(null, GoBackTo.LogoScreen);
		}

		public static void Transit()
		{
			Hub.Camera();
			Build.Obj("LoadNextScene").Add<LoadNextScene>();
		}
	}
}
