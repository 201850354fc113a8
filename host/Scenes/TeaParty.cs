/*
 * Builds the tea party. The PlateItem prefab is registered once per run. The scene gets two pots,
 * three cups and a plate cover on a dynamic-objects parent, the tablecloth, and five guests built
 * by one helper. A TeaPartyController is added last, after everything it may look up exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// The tea party: treats from the plate and poured cups are served to the characters, who react by taste.
	public static class TeaParty
	{
		/// <summary>
		/// This stays true for the rest of the run, so reloading the scene does not register
		/// PlateItem twice.
		/// </summary>
		static bool registered;

		// Each guest's hit box is set by its TP_ class: kids 305 above the root, HerrN on the root, LillaG's to the lower left.
		static GameObject Kid(string name, GameObject parent, float x, float y, float bodyX, float bodyY, string body, string head, string mouth, params string[] clips)
		{
			// Every guest root sits at z -1500.
			GameObject root = Build.Obj(name, parent, x, y, -1500);
			GameObject b = Build.Sprite(body, root, bodyX, bodyY, 0, 120, 240);
			b.Anim(clips);
			GameObject h = Build.Sprite(head, b, 0, 100, -1, 80, 80);
			// A guest passed a null mouth gets no talking mouth.
			if (mouth != null) Build.Sprite(mouth, h, 0, -15, -1, 30, 15).SpriteAnim("SpeakSprite");
			return root;
		}

		public static void Create()
		{
			if (!registered)
			{
				registered = true;
				List<string> items = new List<string>();
				for (int i = 0; i < 10; i++) items.Add("Candy" + i);
				// The frames run Candy0 to Candy9, then Pancake0, PancakeCream0 and so on to
				// PancakeCream4: 20 frames in all.
				for (int i = 0; i <= 4; i++) { items.Add("Pancake" + i); items.Add("PancakeCream" + i); }
				UnityHost.RegisterPrefab("PlateItem", UnityHost.Asset(() => Build.Sprite("PlateItem", null, 0, 0, 0, 40, 40, items.ToArray())));
			}
			// The camera for this scene is placed at -3000.
			Hub.Camera(-3000f);
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			GameObject dynamic = Build.Obj("_dynamicObjects");
			foreach (string pot in new[] { "LemonadeJug", "CoffeePot" })
			{
				// The coffee pot is at x 420 and the lemonade jug at x -420. Each has a pouring
				// liquid and a PouringPoint.
				GameObject p = Hub.Clickable(pot, dynamic, pot == "CoffeePot" ? 420 : -420, -250, 100, 140, -600);
				p.SpriteAnim(pot + "Pouring");
				Build.Sprite("Liquid", p, 0, 0, -1, 20, 60).SpriteAnim(pot == "CoffeePot" ? "PouringAnimCoffeeSprite" : "PouringAnimLemonadeSprite");
				Build.Obj("PouringPoint", p, -40, 60, 0);
			}
			foreach (string cup in new[] { "CupPippi", "CupTommy", "CupAnnika" })
			{
				// Each cup is placed at the x of its child: Pippi at 250, Tommy at -80 and Annika
				// at 100.
				GameObject c = Hub.Clickable(cup, dynamic, cup == "CupPippi" ? 250 : cup == "CupTommy" ? -80 : 100, -300, 60, 60, -600);
				Build.Sprite("Content", c, 0, 0, -1, 50, 10).SpriteAnim("LemonadeContent");
				Build.Sprite("Full", c, 0, 30, -2, 50, 20).SpriteAnim("CupFullCofee", "CupFullLemonade");
			}
			GameObject cover = Hub.Clickable("PlateCover", dynamic, 0, -135, 200, 120, -1000);
			cover.Anim("OpenPlateCover", "ClosePlateCover");
			Hub.Clickable("TableCloth", null, 0, -360, 1024, 40, 0);
			Build.Sprite("TableClothTop", null, 0, -250, 10, 1024, 200);
			Build.Sprite("TableClothBottom", null, 0, -350, 10, 1024, 100);
			GameObject characters = Build.Obj("Characters");
			string[] kidClips = { "Eating1", "Eating2", "Eating3", "Drink", "Happy", "Delicious", "Disgusting", "Hot" };
			Kid("Pippi", characters, 250, -100, 0, 200, "Body", "Head", "Mouth", kidClips);
			Kid("Tommy", characters, -80, -100, 0, 200, "Body", "Head", "Mouth", kidClips);
			Kid("Annika", characters, 100, -100, 0, 200, "Body", "Head", "Mouth", kidClips);
			// HerrN's body sits 100 below its root, which is high at y 250, and it has no mouth.
			Kid("HerrN", characters, 420, 250, 0, -100, "Body", "HerrNHead", null, "HerrNEating", "HerrNDrinking", "HerrNDisgusting", "HerrNDelicious");
			// LillaG's mouth is fixed at (-250, 287) in TP_Gubben; the root puts its hit box around it.
			Kid("LillaG", characters, -174, 233, -76, -46, "LillaGCharacter", "HeadPivot", null, "LillaGEating", "LillaGDrinking", "LillaGIdle", "LillaGSinging");
			Build.Obj("TeaPartyController").Add<TeaPartyController>();
		}
	}
}
