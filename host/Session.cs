/*
 * Runs a scripted session of the game in the host. Start resets the host with the fixed seed,
 * registers the scenes, loads one and steps it once; Do then turns each command line into pointer
 * frames, time steps or text dumps. The pointer field carries the screen position from one command
 * to the next, so touch, drag and release build on each other. Every pointer change goes through
 * Frame, which sets the pointer and then advances one step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	// One run of the game: the scene registry, the placeholder loader, simulated time and the commands
	// click, drag, touch, release, wait, load, tree and prefs.
	public class Session
	{
		/// <summary>
		/// The value handed to UnityHost.Reset at each Start, so runs begin alike.
		/// </summary>
		public const int Seed = 1;
		/// <summary>
		/// The last screen position sent to the host. It outlives a command, so a bare "release"
		/// lets go where the last touch, click or drag ended.
		/// </summary>
		Vector2 pointer;

		// setup runs on the fresh state, before the scene loads (a test may pin the day there).
		public static Session Start(string scene, Action setup = null)
		{
			// Sets the invariant culture, so parsing and number output do not depend on the
			// machine's locale.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Scenes.Register();
			UnityHost.Placeholder = Placeholders.Load;
			UnityHost.Reset(Seed);
			if (setup != null) setup();
			// A null scene name picks the first registered scene.
			scene = scene ?? UnityHost.Scenes.First();
			// For an unknown name, Start lists the scenes on stderr and returns null, which the
			// caller must check.
			if (!UnityHost.Scenes.Contains(scene))
			{
				Console.Error.WriteLine("no scene " + scene + "; scenes: " + string.Join(", ", UnityHost.Scenes));
				return null;
			}
			UnityHost.LoadScene(scene);
			// One step after loading, so the first command meets a scene that has already run
			// once.
			UnityHost.Step();
			return new Session();
		}

		public string Do(string line)
		{
			string[] w = Words(line);
			// An empty line, or one whose first word starts with "#", is a comment and yields "".
			if (w.Length == 0 || w[0].StartsWith("#")) return "";
			// A command with too few words throws when it indexes w. That is caught below and
			// reported as a missing argument.
			try
			{
				switch (w[0])
				{
					case "click": return Click(string.Join(" ", w, 1, w.Length - 1));
					case "drag": return Drag(w);
					case "touch": pointer = new Vector2(F(w[1]), F(w[2])); Frame(true); return "";
					// "release 100 200" moves the pointer before letting go. With two words only,
					// as in "release 100", the coordinate is ignored and it releases where it is.
					case "release": if (w.Length > 2) pointer = new Vector2(F(w[1]), F(w[2])); Frame(false); return "";
					case "wait": UnityHost.Run(F(w[1])); return "";
					case "tilt": UnityHost.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); return "";
					case "load": Application.LoadLevel(w[1]); UnityHost.Step(); return "";
					case "tree": return Tree();
					case "prefs": return Prefs();
					default: return "unknown command: " + w[0] + "\n";
				}
			}
			catch (IndexOutOfRangeException) { return "missing argument: " + line + "\n"; }
		}

		// Words split at spaces; a path with spaces goes in double quotes.
		static string[] Words(string line)
		{
			List<string> words = new List<string>();
			// Group 1 is a quoted run without its quotes; group 2 is a run of non-spaces. For
			// example, click "Ui/Play Button" gives two words: click and Ui/Play Button.
			foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
				words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			return words.ToArray();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		void Frame(bool down) { UnityHost.SetPointer(pointer, down); UnityHost.Step(); }

		// Where an object shows on the screen: the middle of its collider or renderer.
		static bool ScreenPoint(string path, out Vector2 p)
		{
			p = Vector2.zero;
			GameObject go = GameObject.Find(path);
			if (go == null || Camera.main == null) return false;
			// Uses the collider's bounds centre if there is one, else the renderer's, else the
			// transform position.
			Vector3 world = go.collider != null ? go.collider.bounds.center : go.renderer != null ? go.renderer.bounds.center : go.transform.position;
			// WorldToScreenPoint gives a Vector3; storing it in a Vector2 drops z.
			p = Camera.main.WorldToScreenPoint(world);
			return true;
		}

		string Click(string path)
		{
			// Presses at the object's screen point for one frame and releases on the next.
			if (!ScreenPoint(path, out pointer)) return "no object " + path + "\n";
			Frame(true);
			Frame(false);
			return "";
		}

		string Drag(string[] w)
		{
			Vector2 to;
			if (!ScreenPoint(w[1], out pointer)) return "no object " + w[1] + "\n";
			// With four or more words, w[2] and w[3] are target coordinates, as in "drag A 300
			// 200". Otherwise w[2] is a second object path.
			if (w.Length > 3) to = new Vector2(F(w[2]), F(w[3]));
			else if (!ScreenPoint(w[2], out to)) return "no object " + w[2] + "\n";
			Vector2 from = pointer;
			Frame(true);
			// Ten held frames, each a tenth of the way. For a drag from (0,0) to (100,0), x runs
			// 10, 20 … 100, then a release frame follows at the target: twelve steps in all.
			for (int i = 1; i <= 10; i++) { pointer = Vector2.Lerp(from, to, i / 10f); Frame(true); }
			Frame(false);
			return "";
		}

		public static string Tree()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in UnityHost.RootObjects) Describe(go, 0, sb);
			return sb.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			// An inactive object is skipped along with all its children.
			if (!go.activeInHierarchy) return;
			Vector3 p = go.transform.position;
			// Positions print with at most one decimal: 12.34 gives "12.3" and 5 gives "5".
			sb.Append(new string(' ', depth * 2)).Append(go.name).Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z));
			Renderer r = go.renderer;
			if (r != null && !r.enabled) sb.Append(" hidden");
			exSprite s = go.GetComponent<exSprite>();
			if (s != null && s.SpriteName != null) sb.Append(" sprite: ").Append(s.SpriteName);
			exSpriteFont f = go.GetComponent<exSpriteFont>();
			if (f != null) sb.Append(" text: \"").Append(f.text).Append('"');
			TextMesh tm = go.GetComponent<TextMesh>();
			if (tm != null) sb.Append(" text: \"").Append(tm.text).Append('"');
			Animation a = go.animation;
			// Only when the animation is playing does it list each enabled state.
			if (a != null && a.isPlaying) foreach (AnimationState st in a) if (st.enabled) sb.Append(" anim: ").Append(st.name);
			exSpriteAnimation sa = go.GetComponent<exSpriteAnimation>();
			if (sa != null && sa.GetCurrentAnimation() != null) sb.Append(" anim: ").Append(sa.GetCurrentAnimation().name);
			foreach (AudioSource au in go.GetComponents<AudioSource>())
				if (au.isPlaying && au.clip != null) sb.Append(" sound: ").Append(au.clip.name);
			sb.Append('\n');
			// Children are indented two more spaces per level.
			foreach (Transform c in go.transform) Describe(c.gameObject, depth + 1, sb);
		}

		public static string Prefs()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in PlayerPrefs.All)
				sb.Append(kv.Key).Append(" = ").Append(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)).Append('\n');
			return sb.ToString();
		}
	}
}
