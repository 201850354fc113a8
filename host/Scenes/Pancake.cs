/*
 * Builds the pancake scene around a camera that pans between the frying pan and the plate.
 * Animation events at the end of each pan call back into PancakeGameControl on the camera. The
 * frying pan makes pancakes from a batter-coloured prefab. The plate and the silver platter take
 * finished pancakes. A row of topping icons each carries a prefab for its berry or cream.
 */
using UnityEngine;

namespace Host
{
	// The pancakes: pour and fry at the pan, flip, serve to the plate, decorate and save on the silver platter.
	public static class Pancake
	{
		/// <summary>
		/// Each call makes a new Material. All three colour slots of the Pancake shader get the
		/// same batter colour.
		/// </summary>
		static Material Batter()
		{
			Material m = new Material(Shader.Find("Pancake"));
			Color batter = new Color(1f, 0.8784314f, 0.5176471f, 1f);
			m.SetColor("_Color1", batter); m.SetColor("_Color2", batter); m.SetColor("_Color3", batter);
			return m;
		}

		/// <summary>
		/// An empty mesh whose bounds alone give the object its size, drawn with its own batter
		/// material.
		/// </summary>
		static GameObject Mesh(string name, GameObject parent, float x, float y, float z, Vector3 size)
		{
			GameObject go = Build.Obj(name, parent, x, y, z);
			go.Add<MeshFilter>(m => { m.mesh = new Mesh(); m.mesh.bounds = new Bounds(Vector3.zero, size); });
			go.Add<MeshRenderer>(r => r.sharedMaterial = Batter());
			return go;
		}

		public static void Create()
		{
			GameObject cam = Hub.Camera();
			AnimationClip toPlate = UnityHost.MakeAnimationClip("GotoPlate", 1f);
			// The events fire at the clip's end, one second in. Unity sends them to components on
			// the camera, where PancakeGameControl sits.
			toPlate.AddEvent(new AnimationEvent { time = 1f, functionName = "OnPannedToPlate" });
			AnimationClip toPan = UnityHost.MakeAnimationClip("GotoFryingPan", 1f);
			toPan.AddEvent(new AnimationEvent { time = 1f, functionName = "OnReturnToFryMode" });
			// playAutomatically is off, so the camera stays put until a pan clip is played.
			Animation rig = cam.Add<Animation>(a => a.playAutomatically = false);
			rig.AddClip(toPlate, "GotoPlate");
			rig.AddClip(toPan, "GotoFryingPan");
			cam.Add<PancakeGameControl>(g => g.pancakeRollPrefab = UnityHost.Asset(() =>
			{
				GameObject roll = Build.Obj("PancakeRoll");
				GameObject body = Mesh("Roll", roll, 0, 0, 0, new Vector3(4, 2, 1));
				GameObject cream1 = Build.Sprite("Cream1", roll, 0, 1, -1, 2, 1), cream2 = Build.Sprite("Cream2", roll, 0, 1, -2, 2, 1);
				roll.Add<PancakeRoll>(r => { r.roll = body; r.cream1 = cream1; r.cream2 = cream2; });
				return roll;
			}));
			// Under the perspective camera the button finds the screen's corner at its own depth: in front of the table.
			Hub.BackButton(cam, GoBackTo.PreviousLevel).transform.localPosition = new Vector3(0, 0, 1400);
			Build.Obj("Pancake_PippiSpeak").Add<AudioSource>(a => a.playOnAwake = false).gameObject.Add<Pancake_PippiSpeak>();
			Build.Obj("Toppings");
			GameObject instruction = Build.Sprite("Instruction", null, -200, 150, -10, 200, 60);
			instruction.Add<Pancake_Instruction>();
			GameObject pancake = UnityHost.Asset(() =>
			{
				GameObject p = Build.Obj("angledPancake", null, -200, -50, -20);
				GameObject root = Mesh("Root", p, 0, 0, 0, new Vector3(4, 4, 0.2f));
				// The root gets two separate batter materials, not one shared one.
				root.renderer.sharedMaterials = new[] { Batter(), Batter() };
				p.Anim("180 flip 1", "180 flip 2");
				// global:: is needed here because the static class Pancake hides the component of
				// the same name inside namespace Host.
				p.Add<global::Pancake>(c => c.root = root);
				return p;
			});
			GameObject pan = Hub.Clickable("FryingPan", null, -200, -50, 260, 260, 0);
			pan.Add<AudioSource>(a => { a.playOnAwake = false; a.clip = Build.Clip("Sizzle", 1f); });
			pan.Add<FryingPan>(f => { f.pancakePrefab = pancake; f.instruction = instruction; });
			GameObject plate = Hub.Clickable("Plate", null, 200, -50, 260, 260, 0);
			GameObject arrow = Build.Sprite("Arrow", plate, 0, 150, -1, 60, 60);
			plate.Add<AudioSource>(a => a.playOnAwake = false);
			plate.Anim("Bounce");
			plate.Add<Plate>(p => { p.placementSounds = new[] { Build.Clip("Place", 0.3f) }; p.arrow = arrow; });
			GameObject silver = Hub.Clickable("SilverPlate", null, 300, -250, 200, 80, -50);
			Build.Sprite("PlateTop", silver, 0, 30, -1, 200, 60).Add<CookingPlateOpenClose>();
			Build.Sprite("PlateBottom", silver, 0, -10, 0, 200, 40);
			silver.Add<SilverPlatter>();
			silver.Add<PancakeInventoryManager>();
			GameObject icons = Build.Obj("_Icons", null, 0, 200, -60);
			icons.Anim("ShowIcons");
			string[] kinds = { "Blueberry", "Raspberry", "Cream" };
			// Filled in the order of kinds, then handed to ToppingIcons once all three icons
			// exist.
			ToppingIcon[] list = new ToppingIcon[kinds.Length];
			for (int i = 0; i < kinds.Length; i++)
			{
				// A per-pass copy, so each asset lambda builds its own topping kind.
				string kind = kinds[i];
				GameObject topping = UnityHost.Asset(() =>
				{
					// Cream uses the frames Cream1 and Cream2, and berries add a prefix: Blueberry
					// gives BerryBlueberry1 and BerryBlueberry2.
					string art = kind == "Cream" ? kind : "Berry" + kind;
					GameObject t = Build.Sprite(kind, null, 0, 0, 0, 20, 20, art + "1", art + "2");
					// Enum.Parse needs a ToppingType member spelled exactly like the kind, or it
					// throws an ArgumentException.
					t.Add<Topping>(c => c.toppingType = (ToppingType)System.Enum.Parse(typeof(ToppingType), kind));
					return t;
				});
				GameObject icon = Hub.Clickable(kind + "Icon", icons, -150 + i * 150, 0, 80, 80);
				icon.Anim("SelectIcon", "DeselectIcon");
				list[i] = icon.Add<ToppingIcon>(t => t.toppingPrefab = topping);
			}
			icons.Add<ToppingIcons>(t => t.icons = list);
		}
	}
}
