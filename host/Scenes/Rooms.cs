/*
 * Builds each room of the house: the room itself, then a trigger for each game found there, plus
 * room-specific characters and managers. The hall also builds the seven daily-activity triggers
 * and the bonus items, and hands them to their managers. Game triggers name the scene they open,
 * or carry a prefab loaded from Resources when the game has no scene.
 */
using UnityEngine;

namespace Host
{
	// The seven rooms of the house, each with the games found there.
	public static class Rooms
	{
		public static void Room1_Hall()
		{
			Hub.Room("Room1_Hall");
			Hub.Trigger("GameTriggerVisit", null, 100, 150, "Visit").Add<PlayDoorKnockSound>();
			Hub.Trigger("GameTriggerCursing", null, 250, -150, "Cursing");
			GameObject herrN = Hub.Clickable("HerrN", null, 350, -250, 80, 100);
			Build.Sprite("HerrNAnimation", herrN, 0, 0, -1, 80, 100).Anim("HerrNIdle1", "HerrNIdle2", "HerrNIdle3", "HerrNIdle4").gameObject.Add<AnimationHelper>();
			herrN.Add<HerrnInteractionAndAnimation>();
			GameObject[] triggers = new GameObject[7];
			// One trigger per entry of Hub.Daily, all placed at the same spot. The loop reads
			// seven entries, so Hub.Daily must hold at least seven.
			for (int i = 0; i < 7; i++) triggers[i] = Hub.Trigger("DailyActivity" + Hub.Daily[i], null, -100, 250, Hub.Daily[i]);
			Build.Obj("DailyActivityManager").Add<DailyActivityManager>(m => m.activityTriggers = triggers);
			// The bonus items hide here until one is today's.
			System.Collections.Generic.List<GameObject> items = new System.Collections.Generic.List<GameObject>();
			// Twenty hidden curse items, 20 apart from x -200 to 180, followed by four bonus
			// clothes.
			for (int i = 0; i < 20; i++) items.Add(Hub.Clickable("curseHidden" + i, null, -200 + i * 20, -300, 50, 30));
			foreach (string n in new[] { "BonusDress", "BonusShirt", "BonusHat", "BonusBow" }) items.Add(Hub.Clickable(n, null, 300, -300, 50, 50));
			// Every item starts inactive, so none shows until BonusItemsManager picks one.
			foreach (GameObject item in items) item.SetActive(false);
			Build.Obj("BonusItemsManager").Add<BonusItemsManager>(m => m.bonusItems = items.ToArray());
		}

		public static void Room2_stairs()
		{
			Hub.Room("Room2_stairs");
			Hub.Trigger("GameTriggerWallPaint", null, 200, 100, "WallPaint");
			// Coins has no scene; its trigger carries the Coins prefab instead.
			Hub.Trigger("GameTriggerCoins", null, -150, 50, null, (GameObject)Resources.Load("Coins"));
		}

		public static void Room3_Kitchen()
		{
			Hub.Room("Room3_Kitchen");
			Hub.Trigger("GameTriggerCooking", null, 150, 0, "Cooking");
			Hub.Trigger("GameTriggerPancake", null, 300, -100, "Pancake");
			GameObject lillaG = Build.Obj("LillaG", null, -100, 0, 0);
			Build.Sprite("LillaGBody", lillaG, 0, 0, 0, 100, 150).Anim("Swing");
			lillaG.Add<LillaG_Kitchen>();
		}

		public static void Room4_Dining()
		{
			Hub.Room("Room4_Dining");
			Hub.Trigger("GameTriggerTeaParty", null, 150, -50, "TeaParty");
			Hub.Trigger("GameTriggerEfraim", null, -100, 150, "Efraim");
			Hub.Trigger("GameTriggerBirthdayCandy", null, 300, 150, "BirthdayCandy");
			Build.Obj("LivingRoomDecorationsManager").Add<LivingRoomDecorationsManager>();
		}

		public static void Room6_Sleeping()
		{
			Hub.Room("Room6_Sleeping");
			Hub.Trigger("GameTriggerStayAwake", null, 150, -50, "StayAwake");
			Hub.Trigger("GameTriggerDress", null, -100, 100, "Dress");
			Hub.Trigger("GameTriggerHidePippi", null, 300, 150, "HidePippi");
		}

		public static void Room7_Attic1()
		{
			Hub.Room("Room7_Attic1");
			Hub.Trigger("GameTriggerJam", null, 150, 0, "Jam");
			Hub.Trigger("GameTriggerRopeWalker", null, -100, 150, "RopeWalker");
			GameObject hideSeek = Build.Obj("GameTriggerHideSeek");
			// The Cupboard trigger is the only child built under hideSeek, which is what lets
			// GetChild(0) below find it.
			Hub.Trigger("Cupboard", hideSeek, 300, -200, null, (GameObject)Resources.Load("HideSeek"));
			hideSeek.Add<HideSeek_ShowGameTrigger>(t => t.gameTrigger = hideSeek.transform.GetChild(0).gameObject);
		}

		public static void Room8_Attic2()
		{
			Hub.Room("Room8_Attic2");
			Hub.Trigger("GameTriggerJuggle", null, 200, 100, "Juggle");
			Hub.Trigger("GameTriggerInstrument", null, -100, 150, "Instrument");
			GameObject chest = Hub.Clickable("SecretChest", null, 100, -200, 200, 150);
			// The rays sit one unit behind the chest.
			Build.Sprite("Rays", chest, 0, 0, 1, 260, 200);
			chest.Anim("Rattle");
			chest.Add<AudioSource>(a => a.playOnAwake = false);
			chest.Add<SecretChest>();
		}
	}
}
