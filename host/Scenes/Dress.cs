using UnityEngine;

namespace Host
{
	// Dress-up: garments on a clothes line and accessories in a bucket, dragged onto Pippi, Tommy, Annika and
	// HerrN; LillaG eats what he gets. The garments and accessories are also Resources prefabs, from which
	// the characters of other scenes put on their saved outfits.
	public static class Dress
	{
		static bool registered;
		public static readonly string[] Garments = { "Blouse", "Trousers", "Dress1" };
		public static readonly string[] Accessories = { "Cap", "Glasses" };

		// A garment: its parts in the order Clothes keeps them (body, then the arms), each with an opaque texture.
		static GameObject Garment(string name, ClothesType type, params string[] parts)
		{
			GameObject g = Build.Obj(name);
			Texture2D tex = new Texture2D(8, 8);
			exSprite[] sprites = new exSprite[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				GameObject p = i == 0 ? Build.Sprite(parts[i], g, 0, 0, 0, 100, 100, name + parts[i]) : Build.Sprite(parts[i], g, i == 1 ? -60 : 60, 20, 0, 30, 50, name + parts[i]);
				p.renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { mainTexture = tex };
				sprites[i] = p.GetComponent<exSprite>();
			}
			g.Add<Clothes>(c => { c.clothesType = type; c.clothesSprites = sprites; });
			return g;
		}

		// An accessory with the cube that feels the heads it touches: deep in z, as a dragged one sits by the camera.
		static GameObject Accessory(string name)
		{
			GameObject a = Build.Sprite(name, null, 0, 0, 0, 60, 40);
			a.Add<MeshFilter>();
			GameObject cube = Build.Obj("Cube", a);
			cube.Add<BoxCollider>(b => { b.center = new Vector3(0, 0, 1000); b.size = new Vector3(40, 30, 2000); });
			cube.Add<DressCubeCollider>();
			return a;
		}

		public static void RegisterClothes()
		{
			if (registered) return;
			registered = true;
			UnityHost.RegisterPrefab("ClothesPrefabs/Blouse", UnityHost.Asset(() => Garment("Blouse", ClothesType.Top_ShortSleeve, "Body", "LeftArm", "RightArm")));
			UnityHost.RegisterPrefab("ClothesPrefabs/Trousers", UnityHost.Asset(() => Garment("Trousers", ClothesType.Bottom, "Body")));
			UnityHost.RegisterPrefab("ClothesPrefabs/Dress1", UnityHost.Asset(() => Garment("Dress1", ClothesType.Dress_Sleeveless, "Body")));
			foreach (string a in Accessories)
			{
				string name = a;
				UnityHost.RegisterPrefab("ClothesPrefabs/AssesoriesPrefabs/" + name, UnityHost.Asset(() => Accessory(name)));
			}
		}

		static GameObject Copy(string path, GameObject parent, float x, float y, float z)
		{
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
			go.name = path.Substring(path.LastIndexOf('/') + 1);
			go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static void Create()
		{
			// The garments' and accessories' rays reach 1000 units: the camera stands within that.
			GameObject cam = Hub.Camera(-500f);
			GameObject line = Build.Obj("ClothesLine", null, 0, 230, 0);
			cam.Add<DressMain>(m => m.clothesLine = line);
			// Four hanger spots, the second one empty: the line removes it and renames the rest.
			string[] hung = { Garments[0], null, Garments[1], Garments[2] };
			for (int i = 0; i < hung.Length; i++)
			{
				GameObject spot = Build.Obj("" + (i + 1), line, -300 + i * 200, 0, i);
				if (hung[i] != null) Copy("ClothesPrefabs/" + hung[i], spot, 0, -60, -1);
			}
			CharacterID[] kids = { CharacterID.Tommy, CharacterID.Annika, CharacterID.Pippi };
			float[] kidX = { -300, -100, 150 };
			for (int i = 0; i < kids.Length; i++)
				Object.DestroyImmediate(Hub.Character(kids[i].ToString(), kids[i], null, kidX[i], -200).GetComponent<BoxCollider>());
			GameObject herrN = Build.Obj("HerrN", null, 350, -150, 0);
			herrN.Anim("HerrNThrowsClothes");
			Hub.Clickable("HerrNBody", herrN, 0, 0, 80, 100);
			Hub.Clickable("HerrNHead", herrN, 0, 75, 60, 50);
			Build.Sprite("Clothing", herrN, 0, 0, -1, 80, 100, System.Array.ConvertAll(Garments, g => "HN" + g)).Add<DressHerrN>();
			GameObject lillaG = Build.Obj("LillaG", null, 450, -300, 0);
			lillaG.Anim("LillaGEating");
			lillaG.Add<DressSimpleAnimation>();
			Hub.Clickable("LillaGCollider", lillaG, 0, 0, 80, 80);
			GameObject bucket = Build.Obj("AccesoriesBucket", null, -430, 0, -100);
			for (int i = 0; i < Accessories.Length; i++) Copy("ClothesPrefabs/AssesoriesPrefabs/" + Accessories[i], bucket, 0, 60 - i * 80, 0);
			bucket.Add<DressAccesoriesManager>();
			Hub.BackButton(cam, GoBackTo.PreviousLevel).Add<DressBackButtonAdditionalLogic>();
		}
	}
}
