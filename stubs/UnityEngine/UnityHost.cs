// The stand-in's own members, for the console host only (Unity has no such class): register scenes,
// prefabs and the placeholder loader, load a scene, step frames, set the pointer and other input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public const float FrameTime = 0.02f;

		// What Resources.Load gives for a path that has neither a prefab nor a text file (a blank asset).
		public static Func<string, Type, Object> Placeholder;
		// Where the scripts' log goes.
		public static Action<string> Log = Console.WriteLine;
		// The folder of the text files that Resources.Load reads.
		public static string ResourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}
		public static IEnumerable<string> Scenes { get { return sceneOrder; } }

		// Builds an asset (a prefab): its objects are not in the scene and nothing in them runs.
		public static T Asset<T>(Func<T> build)
		{
			bool was = Engine.assetMode;
			Engine.assetMode = true;
			try { return build(); }
			finally { Engine.assetMode = was; }
		}
		public static void RegisterPrefab(string path, Object prefab) { prefabs[path] = prefab; }

		public static AnimationClip MakeAnimationClip(string name, float length)
		{
			return new AnimationClip { name = name, clipLength = length };
		}

		// Loads a scene at once, as the first scene of a run.
		public static void LoadScene(string name) { Engine.LoadLevelNow(name); }
		public static string LoadedScene { get { return Application.loadedLevelName; } }

		public static void Step() { Engine.Step(); }
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Engine.Step();
		}

		public static void SetPointer(Vector2 screen, bool down) { Input.pointer = screen; Input.pointerDown = down; }
		public static void SetAcceleration(Vector3 a) { Input.acceleration = a; }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.keysWanted.Add(key); else Input.keysWanted.Remove(key); }
		public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

		public static IEnumerable<GameObject> RootObjects
		{
			get { foreach (GameObject go in Engine.objects.ToArray()) if (!go.destroyed && go.transform.parent == null) yield return go; }
		}

		// Clears everything: objects, time, input, PlayerPrefs, the seed; registrations stay.
		public static void Reset(int seed)
		{
			// OnDestroy handlers may make new objects (a sound channel, say): those go too.
			while (Engine.objects.Count > 0)
			{
				foreach (GameObject go in Engine.objects.ToArray()) if (!go.destroyed && go.transform.parent == null) Engine.DestroyNow(go);
				Engine.objects.RemoveAll(go => go.destroyed);
			}
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.pendingDestroy.Clear();
			Engine.pendingLevel = null;
			Engine.frame = 0;
			Time.time = 0f;
			Time.levelLoadTime = 0f;
			Time.timeScale = 1f;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Random.seed = seed;
			Physics.Reset();
			Resources.cache.Clear();
			Application.loadedLevelName = "";
			if (System.IO.Directory.Exists(Application.dataFolder)) System.IO.Directory.Delete(Application.dataFolder, true);
		}
	}
}
