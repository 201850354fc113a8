/*
 * Builds the two cookie-baking scenes. Create builds the mixing scene: fade, bowl with its drop
 * areas, dough, next-stage button, recipe, and three ingredients, each driven by a different
 * component (shaking, cutting, pouring). RegisterCookies registers three cookie shape prefabs once
 * per run, guarded by a static flag. CreatePt2 builds the oven and baking scene, and makes a
 * recipe itself when none exists yet.
 */
using UnityEngine;

namespace Host
{
	// Cookie baking: mixing the dough (scene Cooking), then cutting, frosting and baking (scene CookingPt2).
	public static class Cooking
	{
		// The button's first child is its silver platter, which wakes before the button.
		static GameObject NextStageButton()
		{
			GameObject platter = Hub.Clickable("SilverPlatter", null, 400, -250, 200, 80, -11);
			Build.Sprite("PlateTop", platter, 0, 30, -1, 200, 60);
			Build.Sprite("PlateBottom", platter, 0, -10, 0, 200, 40);
			platter.Add<SilverPlatter>();
			GameObject button = Hub.Clickable("NextStageButton", null, 400, -250, 120, 120, -10);
			// Setting the parent keeps the world position. The platter, made at (400, -250, -11),
			// ends up at local (0, 0, -1) under the button at z -10.
			platter.transform.parent = button.transform;
			button.Add<CookingNextStageButton>();
			return button;
		}

		static void Fade()
		{
			// The fade covers 1024 by 768 at z -900, close to the camera, and its renderer starts
			// disabled.
			Build.Sprite("CookingFade", null, 0, 0, -900, 1024, 768).Add<CookingFade>().renderer.enabled = false;
		}

		// The mixing bowl: the dough rises in it as ingredients go in.
		public static void Create()
		{
			Hub.Camera().Add<CookingMain>();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			Fade();
			GameObject bowl = Build.Sprite("Bowl", null, 0, -150, 0, 400, 200);
			// This marker is the bowl's first child. The milk below reads it through GetChild(0),
			// so it must stay first among the bowl's children.
			Build.Obj("BowlIngredientPosition", bowl, 0, 150, -20);
			Hub.Clickable("InFrontOfBowl", null, 0, -200, 400, 100, -10);
			Hub.Clickable("AboveBowlLeft", null, -100, 100, 200, 300, -1);
			Hub.Clickable("AboveBowlRight", null, 100, 100, 200, 300, -1);
			Build.Sprite("Dough", Build.Obj("DoughPivot", null, 0, 50, -2), 0, 0, 0, 300, 100);
			NextStageButton();
			Build.Obj("CookingRecepie").Add<CookingRecepie>();
			GameObject sugar = Build.Obj("Sprinkles", null, -400, 200, 0);
			Build.Sprite("SprinklesBox", sugar, 0, 0, 0, 80, 120);
			Build.Obj("Sprinkle", sugar).Add<ParticleSystem>(p => p.playOnAwake = false);
			// The sprinkles tip to +120 degrees about z, and the milk below to -120.
			sugar.Add<CookingIngredientShaking>(i => { i.iColor = new Color(1f, 1f, 0.9f); i.ingredientSprinkleRotation = new Vector3(0, 0, 120); });
			// A cut ingredient goes in whole, and a new one takes its place.
			UnityHost.RegisterPrefab("Cooking/Banana", UnityHost.Asset(() =>
			{
				GameObject banana = Build.Sprite("Banana", null, 400, -50, 0, 120, 60);
				banana.Add<CookingIngredientCutting>(c => c.iColor = new Color(1f, 0.9f, 0.3f));
				return banana;
			}));
			// This relies on the Banana prefab being registered just above and on CookingMain
			// sitting on the camera that Camera.main finds.
			Camera.main.GetComponent<CookingMain>().InstantiateIngredient("Banana", new Color(1f, 0.9f, 0.3f));
			GameObject milk = Build.Obj("Milk", null, 400, 200, 0);
			Build.Sprite("MilkBottle", milk, 0, 0, 0, 80, 150);
			milk.Add<CookingIngredientPouring>(i => { i.iColor = new Color(1f, 1f, 1f); i.ingredientPourRotation = new Vector3(0, 0, -120); i.bowlIngredientTransform = bowl.transform.GetChild(0); });
		}
	
		/// <summary>
		/// Each cookie gets one child per group, each with three sprites at x -30, 0 and 30.
		/// </summary>
		static readonly string[] Groups = { "Froglegs", "Flowers", "Gunpowder", "Nails", "Sprinkles", "Fruit", "Raisins", "Almonds" };
		static bool registered;

		// A cookie of each shape: its dough ("back"), its frosting, and the groups of pieces an ingredient shows.
		public static void RegisterCookies()
		{
			if (registered) return;
			registered = true;
			for (int n = 1; n <= 3; n++)
			{
				// The name is declared inside the loop, so each asset builder captures its own
				// value: Cookie01, Cookie02 or Cookie03.
				string name = "Cookie0" + n;
				UnityHost.RegisterPrefab("Cooking/Shapes/" + name, UnityHost.Asset(() =>
				{
					GameObject cookie = Build.Obj(name, null, 0, 0, -5);
					// The dough is at z 0, the frosting at -1 and the groups at -2, so pieces draw
					// over the frosting, which draws over the dough.
					Build.Sprite("back", cookie, 0, 0, 0, 120, 120).GetComponent<exSprite>().color = new Color(0.9f, 0.8f, 0.6f);
					Build.Sprite("Frosting", cookie, 0, 0, -1, 110, 110);
					foreach (string g in Groups)
					{
						GameObject group = Build.Obj(g, cookie, 0, 0, -2);
						for (int i = 0; i < 3; i++) Build.Sprite(g + i, group, -30 + i * 30, 0, 0, 20, 20);
					}
					cookie.Add<BoxCollider>(c => c.size = new Vector3(120, 120, 10));
					return cookie;
				}));
			}
		}

		// Cutting, frosting and baking: the board, the shapes, the frosting bags, then the oven.
		public static void CreatePt2()
		{
			Fade();
			Hub.Camera().Add<CookingPt2Main>();
			// The mixing scene's back button goes to the previous level, while this one goes to
			// the previous room.
			Hub.BackButton(null, GoBackTo.PreviousRoom);
			GameObject oven = Build.Obj("OvenSceneBg", null, 0, 0, 50);
			foreach (string kid in new[] { "Tommy", "Pippi", "Annika" })
			{
				// Each kid's x is chosen by name: Tommy -350, Pippi 350, Annika -200.
				GameObject body = Build.Sprite("Body", Build.Obj(kid, oven, kid == "Tommy" ? -350 : kid == "Pippi" ? 350 : -200, -200, 0), 0, 0, 0, 100, 200);
				Build.Sprite("Mouth", Build.Sprite("Head", body, 0, 100, -1, 80, 80), 0, -15, -1, 30, 15).SpriteAnim("SpeakSprite");
			}
			Build.Sprite("RedHeat", oven, 0, 0, -1, 600, 300);
			GameObject baking = Build.Sprite("BakingSceneBg", null, 0, 0, 0, 1024, 768);
			Hub.Clickable("Tray", baking, 150, -50, 450, 350, 0);
			Build.Obj("ChoosenShapePosition", null, -400, 250, -30);
			GameObject dough = Hub.Clickable("Dough", baking, -300, -250, 250, 120, -25);
			dough.Add<CookingDough>();
			GameObject cutting = Build.Obj("Cutting", baking);
			GameObject bags = Build.Obj("FrostingBags", cutting);
			Color[] frostings = { Color.magenta, Color.cyan };
			for (int i = 0; i < frostings.Length; i++) Hub.Clickable("Bag" + i, bags, 450, 100 - i * 150, 60, 120, -30).GetComponent<exSprite>().color = frostings[i];
			GameObject shapes = Build.Obj("Shapes", cutting);
			for (int i = 1; i <= 3; i++) Build.Sprite("Shape" + i, shapes, -450, 150 - i * 120, -30, 80, 80);
			shapes.Add<CookingShapeManager>(m => m.dough = dough.GetComponent<CookingDough>());
			// These objects are put far to the right at x 2000; GoldenBrown's renderer carries the
			// golden-brown colour in its material.
			Build.Sprite("GoldenBrown", null, 2000, 0, 0, 10, 10).renderer.material.color = new Color(0.8f, 0.5f, 0.2f);
			Build.Obj("SmokeEmitter", null, 2000, 0, 0).Add<ParticleSystem>();
			NextStageButton();
			// Started on its own, the scene makes the recipe that the mixing bowl would have handed on.
			if (GameObject.Find("CookingRecepie") == null)
			{
				// GameObject.Find looks the pivot up by name just after it is created, to parent
				// the dough sprite to it.
				Build.Obj("DoughPivot", null, 2000, 50, 0);
				Build.Sprite("Dough", GameObject.Find("DoughPivot"), 0, 0, 0, 10, 10);
				Build.Obj("CookingRecepie").Add<CookingRecepie>();
			}
		}
	}
}
