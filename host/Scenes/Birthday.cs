/*
 * Builds the birthday-present scene in one pass. It creates the camera and back button, then the
 * three characters with their intro and outro spots, the present with its toy, papers and wrapped
 * versions, and choosers for toys, papers, colours and bows, then the mode buttons and outro sign.
 * Each stage's objects are made first and then handed by reference to that stage's controller
 * inside the Add callback. Most of them are then deactivated, so each stage's choices start
 * hidden.
 */
using UnityEngine;

namespace Host
{
	// The birthday present: choose a toy, wrap it in a paper of your colours, put bows on it and give it away.
	public static class Birthday
	{
		/// <summary>
		/// The mesh has no vertices, so its bounds are set by hand to 100 by 100 by 10, giving size
		/// and bounds queries a box to work with. The material goes in as the shared material, so
		/// every object given the same one changes with it.
		/// </summary>
		static GameObject Paper(string name, GameObject parent, float x, float y, Material material)
		{
			GameObject p = Build.Obj(name, parent, x, y, 0);
			p.Add<MeshFilter>(m => { m.mesh = new Mesh(); m.mesh.bounds = new Bounds(Vector3.zero, new Vector3(100, 100, 10)); });
			p.Add<MeshRenderer>(r => r.sharedMaterial = material);
			return p;
		}

		public static void Create()
		{
			Hub.Camera().Add<GeneralSoundPlayer>();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			// Characters and the intro start before the mode buttons, which begin with the intro.
			GameObject characters = Build.Obj("Characters");
			GameObject tommy = Hub.Character("Tommy", CharacterID.Tommy, characters, -350, -150);
			GameObject annika = Hub.Character("Annika", CharacterID.Annika, characters, -200, -150);
			GameObject pippi = Hub.Character("Pippi", CharacterID.Pippi, characters, 350, -150);
			// The intro spots match Tommy's and Annika's starting x (-350 and -200). The outro
			// spots lie 70 and 80 units further left (-420 and -280).
			Transform[] intro = { Build.Obj("IntroTommy", characters, -350, -150, 0).transform, Build.Obj("IntroAnnika", characters, -200, -150, 0).transform };
			Transform[] outro = { Build.Obj("OutroTommy", characters, -420, -150, 0).transform, Build.Obj("OutroAnnika", characters, -280, -150, 0).transform };
			// The characters go in the order Tommy, Annika, Pippi. The intro and outro arrays have
			// only two entries each, pairing by index with Tommy and Annika.
			characters.Add<Bday_Characters>(c => { c.characters = new[] { tommy, annika, pippi }; c.introPositions = intro; c.outroPositions = outro; });
			GameObject introObject = Build.Obj("_Intro");
			GameObject letter = Hub.Clickable("Letter", introObject, 0, 100, 300, 200);
			introObject.Add<AudioSource>(a => a.playOnAwake = false);
			// This reads the Character component of Tommy and Annika, so it relies on
			// Hub.Character having attached one. GetComponent yields null otherwise.
			introObject.Add<Bday_Intro>(b => { b.letter = letter; b.tommy = tommy.GetComponent<Character>(); b.annika = annika.GetComponent<Character>(); });

			GameObject present = Build.Obj("BirthdayPresent", null, 0, 0, 0);
			// The toy's atlas holds Present1 and Present3 to Present6, the same numbers as the
			// choosable toys below, and it shows Present1 at first.
			GameObject toy = Build.Sprite("Toy", present, 0, 0, -1, 120, 120, "Present1", "Present3", "Present4", "Present5", "Present6");
			Material paperMaterial = new Material(Shader.Find("Diffuse"));
			// All three papers share one Material object, so a colour or texture set on it shows
			// on every paper and on each wrapped present below.
			GameObject[] papers = { Paper("Paper0", present, 0, 0, paperMaterial), Paper("Paper1", present, 0, 0, paperMaterial), Paper("Paper2", present, 0, 0, paperMaterial) };
			GameObject[] wrapped = new GameObject[5];
			// A wrapped present wears the paper's material, and is the trigger that a bow dropped on it meets.
			for (int i = 0; i < 5; i++)
			{
				// Wrapped presents sit at z -2, in front of the toy at -1 and the papers at 0,
				// since the camera looks along +z. Each shows its own name as its single atlas
				// element.
				wrapped[i] = Build.Sprite("PresentWrapped" + (i + 1), present, 0, 0, -2, 140, 140);
				wrapped[i].renderer.sharedMaterial = paperMaterial;
				wrapped[i].Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(140, 140, 100); });
			}
			present.Add<Bday_Present>(p => { p.toySprite = toy.GetComponent<exSprite>(); p.papers = papers; p.wrappedPresents = wrapped; });
			// These are deactivated only after Bday_Present has stored them, so the component
			// holds references to objects that start inactive.
			foreach (GameObject p in papers) p.SetActive(false);
			foreach (GameObject w in wrapped) w.SetActive(false);

			GameObject presents = Build.Obj("_Presents");
			int[] numbers = { 1, 3, 4, 5, 6 };
			GameObject[] toys = new GameObject[5];
			// The five toys are spaced 150 apart from x -300, so they sit at -300, -150, 0, 150
			// and 300, at y 280. They take the same numbers as the toy atlas: Present1, Present3
			// to Present6.
			for (int i = 0; i < 5; i++) { toys[i] = Hub.Clickable("Present" + numbers[i], presents, -300 + i * 150, 280, 100, 100); toys[i].SetActive(false); }
			presents.Add<Bday_ChoosePresent>(c => c.presents = toys);

			GameObject samplesParent = Build.Obj("_WrappingPapers");
			GameObject[] samples = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// Each sample gets its own material and a 4 by 4 texture named after it, with two
				// colours that vary by index. For i = 2, _Color1 is (0.2, 0.5, 0.5) and _Color3 is
				// (0.5, 0.2, 0.5).
				Material m = new Material(Shader.Find("Diffuse")) { mainTexture = new Texture2D(4, 4) { name = "Paper" + i } };
				m.SetColor("_Color1", new Color(0.1f * i, 0.5f, 0.5f));
				m.SetColor("_Color3", new Color(0.5f, 0.1f * i, 0.5f));
				samples[i] = Paper("Sample" + i, samplesParent, -300 + i * 150, 280, m);
				samples[i].Add<BoxCollider>();
				samples[i].SetActive(false);
			}
			samplesParent.Add<Bday_ChooseWrappingPaper>(c => c.paperSamples = samples);

			GameObject picker = Build.Obj("_ColorPicker");
			// The colours pair by index with the swatches, which sit at x 150, 250, 350 and 450.
			Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow };
			GameObject[] swatches = new GameObject[4];
			for (int i = 0; i < 4; i++) { swatches[i] = Hub.Clickable("Swatch" + i, picker, 150 + i * 100, 180, 60, 60); swatches[i].SetActive(false); }
			GameObject property = Hub.Clickable("ColorProperty", picker, 450, 100, 60, 60);
			property.GetComponent<exSprite>().atlas = Build.Atlas("ButtonMot", "ButtonBG");
			property.SetActive(false);
			picker.Add<Bday_ColorPicker>(c => { c.colors = colors; c.swatches = swatches; c.colorPropertyButton = property; });

			GameObject bowsParent = Build.Obj("_Bows");
			exSprite[] bows = new exSprite[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject bow = Hub.Clickable("Bow" + i, bowsParent, -300 + i * 100, 280, 60, 60, -5);
				// The rigidbody is kinematic and ignores gravity, so a bow moves only when code or
				// its Fall clip moves it. Having a rigidbody is what lets Unity report the bow
				// entering the wrapped presents' triggers.
				bow.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
				bow.Anim("Fall");
				bow.Add<Bday_Bow>();
				bow.Add<MoveScaleRotate>();
				// Bday_Bows receives the bows' exSprite components, not their GameObjects.
				bows[i] = bow.GetComponent<exSprite>();
				bow.SetActive(false);
			}
			bowsParent.Add<Bday_Bows>(b => b.bows = bows);

			GameObject menu = Build.Obj("Menu", null, 0, -330, 0);
			GameObject modes = Build.Obj("ModeButtons", menu);
			string[] icons = { "ToAIcon", "GiftIcon", "PaperIcon", "RosettIcon", "PippiIcon" };
			GameObject[] buttons = new GameObject[5], arrows = new GameObject[4];
			for (int i = 0; i < 5; i++)
			{
				buttons[i] = Hub.Clickable("Button" + i, modes, -400 + i * 200, 0, 90, 90, -10);
				buttons[i].GetComponent<exSprite>().atlas = Build.Atlas(icons[i] + "1", icons[i] + "2");
				// Arrow i sits halfway between buttons i-1 and i. For i = 1 the arrow is at x
				// -300, between buttons at -400 and -200, so five buttons get four arrows.
				if (i > 0) arrows[i - 1] = Build.Sprite("Arrow" + i, modes, -500 + i * 200, 0, -10, 40, 20);
			}
			GameObject outroSign = Build.Sprite("Outro", null, 0, 250, -5, 300, 100);
			outroSign.SetActive(false);
			modes.Add<Bday_GameControl>(g => { g.stateButtons = buttons; g.arrows = arrows; g.outro = outroSign; });
		}
	}
}
