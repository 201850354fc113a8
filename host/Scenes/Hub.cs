/*
 * Builds the pieces shared by the hub's scenes and puts them together into rooms. Most builders
 * stack on Build.Sprite and Build.Obj, so positions are local to the parent when one is given, and
 * Clickable (a sprite plus a BoxCollider) underlies triggers, doors, back buttons and the info
 * button. Room assembles a whole room and returns its camera. RegisterPrefabs hands UnityHost
 * factories for the prefabs the hub's scripts load, once per process.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// What the hub's scenes share: the camera with input, the fade, Pippi, the VV icon, the info button,
	// game triggers, doors, back buttons, and the prefabs that the hub's scripts load.
	public static class Hub
	{
		/// <summary>
		/// The order sets the door chain: Room links each room to its neighbours here, so
		/// Room3_Kitchen at index 2 gets doors to Room2_stairs on the left and Room4_Dining on the
		/// right.
		/// </summary>
		public static readonly string[] Rooms = { "Room1_Hall", "Room2_stairs", "Room3_Kitchen", "Room4_Dining", "Room6_Sleeping", "Room7_Attic1", "Room8_Attic2" };
		// The hall's game of each weekday, Monday first.
		public static readonly string[] Daily = { "ChristmasTree", "Cooking", "Pancake", "TeaParty", "Juggle", "StayAwake", "Birthday" };
		// The games of GamesList, in its order.
		public static readonly string[] Games = { "Cursing", "Dress", "Jam", "Visit", "WallPaint", "Cooking", "Pancake", "TeaParty", "Birthday", "ChristmasTree", "Krumelur", "Juggle", "StayAwake", "Efraim", "Instrument", "HidePippi", "RopeWalker", "Coins", "HideSeek" };

		// The main camera with the listeners that feed the input managers, and the fade quad.
		public static GameObject Camera(float camZ = -1000f)
		{
			GameObject cam = Build.Camera(camZ);
			cam.Add<InputListener>();
			cam.Add<TouchListener>();
			// One unit further along +z than the camera, so the quad sits just in front of it; its
			// renderer starts off.
			GameObject fade = Build.Obj("Fade", null, 0, 0, camZ + 1);
			fade.Add<MeshRenderer>(r => { r.sharedMaterial = new Material(Shader.Find("Unlit/Transparent")); r.enabled = false; });
			fade.Add<Fade>();
			return cam;
		}

		// Children of the camera sit in front of it: give them a z > 0.
		public static GameObject Clickable(string name, GameObject parent, float x, float y, float w = 120, float h = 120, float z = 0)
		{
			GameObject go = Build.Sprite(name, parent, x, y, z, w, h);
			// No size or centre is set here, unlike the explicit box that Character gets.
			go.Add<BoxCollider>();
			return go;
		}

		// A room object that opens a game: its scene through Transition, or a prefab it instantiates.
		public static GameObject Trigger(string name, GameObject parent, float x, float y, string scene, GameObject prefab = null)
		{
			GameObject go = Clickable(name, parent, x, y);
			// The outline is a child at 130 units, a little larger than the trigger's default 120.
			Build.Sprite(name + "Outline", go, 0, 0, 0, 130, 130);
			// With a null scene there is no Transition; GameTrigger still gets the prefab, which
			// may be null too.
			if (scene != null) go.Add<Transition>(t => t.gotoScene = scene);
			go.Add<GameTrigger>(g => g.gamePrefab = prefab);
			return go;
		}

		public static GameObject Door(string name, float x, float y, string scene)
		{
			GameObject go = Clickable(name, null, x, y, 100, 200);
			go.Add<Transition>(t => t.gotoScene = scene);
			return go;
		}

		public static GameObject BackButton(GameObject parent, GoBackTo backTo)
		{
			// Under the camera it needs z > 0 to sit in front. With the camera at -1000 that puts
			// the button at world z -900; with no parent it stays at z 0.
			GameObject go = Clickable("GameBackButton", parent, 0, 0, 100, 100, parent != null ? 100 : 0);
			go.Add<Transition>();
			go.Add<GameBackButton>(b => b.backTo = backTo);
			return go;
		}

		// A score plate: the score's text and the multiplier's plate with its text.
		public static GameObject ScorePlate(string name, float x, float y)
		{
			GameObject plate = Build.Sprite(name, null, x, y, 0, 200, 80);
			Build.Obj("ScoreText", plate).Add<exSpriteFont>();
			GameObject multiplier = Build.Sprite("MultiplierBg", plate, 0, -60, 1, 100, 60);
			Build.Obj("MultiplierText", multiplier).Add<exSpriteFont>();
			multiplier.Add<ScoreMultiplierPlate>();
			plate.Add<ScorePlate>();
			return plate;
		}

		// The best score's plate: its text and the stars it shows a new record with.
		public static GameObject HighScorePlate()
		{
			GameObject best = Build.Obj("HighScore", null, 300, 330, 0);
			Build.Obj("HighScoreText", best).Add<exSpriteFont>();
			// The stars only play when asked, not as soon as the scene starts.
			Build.Obj("Stars", best).Add<ParticleSystem>(p => p.playOnAwake = false);
			best.Add<HighScorePlate>();
			return best;
		}

		public static GameObject InfoButton()
		{
			GameObject go = Clickable("InfoButton", null, 0, 0, 90, 90);
			go.Add<AudioSource>(a => a.playOnAwake = false);
			go.Add<InfoButton>();
			return go;
		}

		public static GameObject VVIcon(GameObject cam)
		{
			GameObject go = Build.Sprite("VVIcon", null, 0, 0, 0, 80, 80);
			// The icon places itself from this camera's orthographicSize, so the object passed in
			// must carry the Camera that Build.Camera adds.
			go.Add<A0016_VVICON>(v => v.myCamera = cam.GetComponent<Camera>());
			return go;
		}

		// A character with the parts Character animates and dresses.
		public static GameObject Character(string name, CharacterID id, GameObject parent, float x, float y)
		{
			GameObject root = Build.Obj(name, parent, x, y, 0);
			GameObject body = Build.Sprite("Body", root, 0, 0, 0, 120, 240);
			// Anim puts an Animation on the body, which the Character callback later reads as
			// body.animation; head.animation below works the same way.
			body.Anim("PopUp", "PopDown", "HappyJump");
			GameObject head = Build.Sprite("Head", body, 0, 100, -1, 100, 100);
			head.Anim("Nod");
			GameObject mouth = Build.Sprite("Mouth", head, 0, -20, -1, 30, 15);
			exSpriteAnimation mouthAnim = mouth.SpriteAnim("Neutral", "SpeakSprite");
			// Index 1 is SpeakSprite, from the order passed to SpriteAnim, so it loops while
			// Neutral keeps its default wrap mode.
			mouthAnim.animations[1].wrapMode = WrapMode.Loop;
			GameObject eyes = Build.Sprite("Eyes", head, 0, 20, -1, 40, 15);
			Animation eyesAnim = eyes.Anim("Neutral", "Blink");
			GameObject leftArm = Build.Sprite("LeftArm", body, -70, 40, -1, 30, 100);
			GameObject rightArm = Build.Sprite("RightArm", body, 70, 40, -1, 30, 100);
			// Unity runs Awake inside AddComponent on an active object, before this callback
			// assigns the fields.
			Character c = root.Add<Character>(ch =>
			{
				ch.characterID = id;
				ch.mouthAnim = mouthAnim;
				ch.eyesAnim = eyesAnim;
				ch.headAnim = head.animation;
				ch.fullBodyAnim = body.animation;
				ch.leftArmAnim = leftArm.Anim("Wave");
				ch.rightArmAnim = rightArm.Anim("Wave");
				// The clothing sprites sit at z -2, in front of the parts they cover at z -1.
				ch.upperBodyClothing = Build.Sprite("UpperBodyClothing", body, 0, 40, -2, 120, 100).GetComponent<exSprite>();
				ch.lowerBodyClothing = Build.Sprite("LowerBodyClothing", body, 0, -60, -2, 120, 100).GetComponent<exSprite>();
				ch.upperLeftArmClothing = Build.Sprite("UpperLeftArmClothing", leftArm, 0, 20, -2, 30, 50).GetComponent<exSprite>();
				ch.upperRightArmClothing = Build.Sprite("UpperRightArmClothing", rightArm, 0, 20, -2, 30, 50).GetComponent<exSprite>();
				ch.lowerLeftArmClothing = Build.Sprite("LowerLeftArmClothing", leftArm, 0, -20, -2, 30, 50).GetComponent<exSprite>();
				ch.lowerRightArmClothing = Build.Sprite("LowerRightArmClothing", rightArm, 0, -20, -2, 30, 50).GetComponent<exSprite>();
			});
			// The box spans y -120 to 220 in root space, which covers the 240-tall body and the
			// head whose top reaches 150.
			root.Add<BoxCollider>(b => { b.center = new Vector3(0, 50, 0); b.size = new Vector3(140, 340, 10); });
			return root;
		}

		// A room: Pippi, the VV icon, the info button, its game triggers and doors to the other rooms.
		public static GameObject Room(string name)
		{
			GameObject cam = Camera();
			// At z 500 the background is farther along the camera's +z view than every other room
			// object.
			Build.Sprite(name + "Background", null, 0, 0, 500, 1024, 768);
			GameObject pippi = Character("Pippi", CharacterID.Pippi, null, -350, -200);
			pippi.Add<PippiCharacter>();
			VVIcon(cam);
			InfoButton();
			BackButton(null, GoBackTo.LogoScreen);
			// The hiding places of a hide-and-seek round: one group a character, its spots off until used.
			if (name != "Room2_stairs")
				for (int c = 0; c < 5; c++)
				{
					GameObject hiding = Build.Obj((CharacterID)c + "Hiding");
					for (int spot = 0; spot < 2; spot++)
						Hub.Clickable("Spot" + spot, hiding, -200 + c * 100, -100 + spot * 200, 60, 80, -5).SetActive(false);
				}
			// Where a Christmas present may hide.
			GameObject spots = Build.Obj("ChristmasPresentLocations");
			Build.Obj("Spot0", spots, -150, -300, -5);
			Build.Obj("Spot1", spots, 250, 250, -5);
			// For a name not in Rooms, IndexOf gives -1: the left door is skipped and the right
			// door leads to Rooms[0].
			int i = System.Array.IndexOf(Rooms, name);
			if (i > 0) Door("DoorTo" + Rooms[i - 1], -450, 100, Rooms[i - 1]);
			if (i < Rooms.Length - 1) Door("DoorTo" + Rooms[i + 1], 450, 100, Rooms[i + 1]);
			return cam;
		}

		// The panel of the characters found in hide-and-seek.
		static GameObject CharacterPanel()
		{
			GameObject panel = Build.Obj("CharacterPanel");
			panel.Anim("CharacterPanelDropDown", "CharacterPanelRollUp");
			GameObject board = Build.Sprite("Board", panel, 0, 300, 0, 500, 120);
			// The arrays are indexed by the CharacterID cast from c; a head and its silhouette
			// share a position and depth.
			GameObject[] heads = new GameObject[5], xmas = new GameObject[5], silhouettes = new GameObject[5];
			Animation[] reactions = new Animation[5];
			for (int c = 0; c < 5; c++)
			{
				string id = ((CharacterID)c).ToString();
				heads[c] = Build.Sprite(id + "Head", board, -200 + c * 100, 0, -1, 80, 80);
				reactions[c] = heads[c].Anim(id + "Reaction");
				xmas[c] = Build.Sprite(id + "Xmas", board, -200 + c * 100, 30, -2, 40, 40);
				silhouettes[c] = Build.Sprite(id + "Silhouette", board, -200 + c * 100, 0, -1, 80, 80);
			}
			// The four arrays are handed over together, so their index c refers to the same
			// character across all of them.
			panel.Add<CharactersDropDownPanel>(p => { p.characterHeads = heads; p.xmasSpecials = xmas; p.silhouettes = silhouettes; p.characterReactions = reactions; });
			return panel;
		}

		static bool registered;

		public static void RegisterPrefabs()
		{
			// Scenes call this on every load; the static flag keeps a path from being registered
			// twice.
			if (registered) return;
			registered = true;
			UnityHost.RegisterPrefab("SecretKey", UnityHost.Asset(() => Build.Sprite("SecretKey", null, 0, 0, 0, 60, 30)));
			UnityHost.RegisterPrefab("_GameIcon2", UnityHost.Asset(() =>
			{
				GameObject icon = Build.Obj("_GameIcon2");
				// The icon's atlas lists every name in Games in that order, so element i pictures
				// Games[i]; it starts on the first.
				Build.Sprite("Icon", icon, 0, 0, 0, 150, 150, Games);
				return icon;
			}));
			UnityHost.RegisterPrefab("Coins", UnityHost.Asset(() =>
			{
				GameObject coins = Build.Obj("Coins");
				GameObject collect = Build.Obj("CollectPoint", coins, 450, 330, 0);
				coins.Add<CoinGameManager>(m => m.collectPoint = collect.transform);
				// The coins alternate between two rows: i = 0 at (-150, -250), i = 1 at (-30,
				// -130), i = 2 at (90, -250). CoinGameManager counts these Coin children in its
				// Start, so a hunt needs five.
				for (int i = 0; i < 5; i++)
				{
					GameObject coin = Hub.Clickable("Coin" + i, coins, -150 + i * 120, -250 + (i % 2) * 120, 60, 60, -10);
					Build.Sprite("Sparkle", coin, 0, 0, -1, 60, 60).SpriteAnim("Sparkle");
					coin.Add<Coin>();
				}
				return coins;
			}));
			UnityHost.RegisterPrefab("HideSeek", UnityHost.Asset(() =>
			{
				GameObject game = Build.Obj("HideSeek");
				GameObject intro = Hub.Clickable("Intro", game, 0, 0, 200, 200);
				intro.Add<exSpriteFont>();
				intro.Add<AudioSource>(a => a.playOnAwake = false);
				intro.Add<HideSeek_GameIntro>();
				// The panel is built each time the factory runs, as a separate root object rather
				// than a child of the game.
				game.Add<HideSeek_GameManager>(m => m.CharacterPanelPrefab = CharacterPanel());
				return game;
			}));
			UnityHost.RegisterPrefab("ChristmasTree", UnityHost.Asset(ChristmasTree.Tree));
			foreach (string deco in new[] { "ChristmasDecorations", "BirthdayDecorations" })
			{
				// n is a fresh copy for each pass, so each factory builds the sprite of its own
				// decoration.
				string n = deco;
				UnityHost.RegisterPrefab(n, UnityHost.Asset(() => Build.Sprite(n, null, 200, 0, 100, 300, 400)));
			}
		}
	}
}
