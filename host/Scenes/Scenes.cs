/*
 * Registers every scene by name with the host, each with the method that builds it. The names must
 * match the strings used elsewhere to travel between scenes, such as Transition targets and
 * trigger scene names. Coins and HideSeek have no entry here; the game menu sends them to the
 * rooms that hold their triggers.
 */
using UnityEngine;

namespace Host
{
	// The game's scenes, in build order: the first is where a run starts.
	public static class Scenes
	{
		public static void Register()
		{
			// The shared prefabs, cookies and clothes are registered before any scene, so they are
			// ready whichever scene builds first.
			Hub.RegisterPrefabs();
			Cooking.RegisterCookies();
			Dress.RegisterClothes();
			UnityHost.RegisterScene("LogoScreen", Menus.LogoScreen);
			UnityHost.RegisterScene("Intro", Menus.Intro);
			UnityHost.RegisterScene("Transit", Menus.Transit);
			UnityHost.RegisterScene("GameMenu", Menus.GameMenu);
			UnityHost.RegisterScene("Room1_Hall", Rooms.Room1_Hall);
			UnityHost.RegisterScene("Room2_stairs", Rooms.Room2_stairs);
			UnityHost.RegisterScene("Room3_Kitchen", Rooms.Room3_Kitchen);
			UnityHost.RegisterScene("Room4_Dining", Rooms.Room4_Dining);
			UnityHost.RegisterScene("Room6_Sleeping", Rooms.Room6_Sleeping);
			UnityHost.RegisterScene("Room7_Attic1", Rooms.Room7_Attic1);
			UnityHost.RegisterScene("Room8_Attic2", Rooms.Room8_Attic2);
			UnityHost.RegisterScene("Jam", Jam.Create);
			UnityHost.RegisterScene("RopeWalker", RopeWalker.Create);
			UnityHost.RegisterScene("Cursing", Cursing.Create);
			UnityHost.RegisterScene("Instrument", Instrument.Create);
			UnityHost.RegisterScene("HidePippi", HidePippi.Create);
			UnityHost.RegisterScene("Krumelur", Krumelur.Create);
			UnityHost.RegisterScene("Juggle", Juggle.Create);
			UnityHost.RegisterScene("Visit", Visit.Create);
			UnityHost.RegisterScene("WallPaint", WallPaint.Create);
			UnityHost.RegisterScene("BirthdayCandy", BirthdayCandy.Create);
			UnityHost.RegisterScene("Efraim", Efraim.Create);
			UnityHost.RegisterScene("ChristmasTree", ChristmasTree.Create);
			UnityHost.RegisterScene("Birthday", Birthday.Create);
			UnityHost.RegisterScene("Cooking", Cooking.Create);
			// The cooking game has a second scene, built by its own method.
			UnityHost.RegisterScene("CookingPt2", Cooking.CreatePt2);
			UnityHost.RegisterScene("Pancake", Pancake.Create);
			UnityHost.RegisterScene("TeaParty", TeaParty.Create);
			UnityHost.RegisterScene("Dress", Dress.Create);
			UnityHost.RegisterScene("StayAwake", StayAwake.Create);
		}
	}
}
