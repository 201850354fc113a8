// Stands in for Unity's Application, Time, Screen, PlayerPrefs, Resources, TextAsset, Debug, Gizmos and the
// attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel { get { return UnityHost.sceneOrder.IndexOf(loadedLevelName); } }
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }
		// Takes effect at the end of the frame: the scene's objects go, the host builds the new one.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(UnityHost.sceneOrder[index]); }
		/// <summary>
		/// Fixed to iPhone player in this stub, while Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		/// <summary>
		/// Always false here, unlike Unity, where it is true inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		// A folder of this run's own, emptied by UnityHost.Reset, so saved files do not outlive a run.
		internal static readonly string dataFolder = Path.Combine(Path.GetTempPath(), "unity-data-" + Environment.ProcessId);
		public static string dataPath { get { Directory.CreateDirectory(dataFolder); return dataFolder; } }
		public static string persistentDataPath { get { return dataPath; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		/// <summary>
		/// Only logs here, while Unity ends the player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
		/// <summary>
		/// Only logs here, while Unity opens the link in a browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Time
	{
		public static float time;
		public static float timeScale = 1f;
		public static int frameCount;
		internal static float levelLoadTime;
		/// <summary>
		/// The host's frame time, not scaled by timeScale, unlike Unity's deltaTime.
		/// </summary>
		public static float deltaTime { get { return UnityHost.FrameTime; } }
		public static float smoothDeltaTime { get { return UnityHost.FrameTime; } }
		/// <summary>
		/// Setting is ignored in this stub, while Unity stores the new step.
		/// </summary>
		public static float fixedDeltaTime { get { return UnityHost.FrameTime; } set { } }
		/// <summary>
		/// Equals Time.time here, while Unity's value counts real time regardless of timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 unless the host changes them, while Unity gives the real screen
		/// size.
		/// </summary>
		internal static int w = 1024, h = 768;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		/// <summary>
		/// A fixed value here, while Unity reports the device's screen.
		/// </summary>
		public static float dpi { get { return 132f; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	// In memory; the host may load and save them.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int d) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float d) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : d; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string d) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : d; }
		public static void SetInt(string key, int v) { values[key] = v; }
		public static void SetFloat(string key, float v) { values[key] = v; }
		public static void SetString(string key, string v) { values[key] = v; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Writes nothing to disk in this stub, unlike Unity.
		/// </summary>
		public static void Save() { }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
	}

	public class TextAsset : Object
	{
		internal string content = "";
		public string text { get { return content; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
		public override string ToString() { return content; }
	}

	// A prefab the host registered, else a text file under src/Resources, else the host's placeholder.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (UnityHost.prefabs.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
			string key = path + "|" + type.Name;
			if (cache.TryGetValue(key, out o)) return o;
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.Combine(UnityHost.ResourcesFolder, Path.GetDirectoryName(path) ?? "");
				if (Directory.Exists(dir))
					foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
						if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
							return cache[key] = new TextAsset { name = Path.GetFileName(path), content = File.ReadAllText(f) };
			}
			o = UnityHost.Placeholder == null ? null : UnityHost.Placeholder(path, type);
			if (o != null && !type.IsInstanceOfType(o)) o = null;
			if (o != null) cache[key] = o;
			return o;
		}
		/// <summary>
		/// Frees nothing here, unlike Unity.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { UnityHost.Log(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { UnityHost.Log("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { UnityHost.Log("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.LogException(e); }
		/// <summary>
		/// These draw nothing here, while Unity draws the lines in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
		static string Text(object m)
		{
			if (m == null) return "Null";
			IFormattable f = m as IFormattable;
			return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : m.ToString();
		}
	}

	// Draws nothing: there is no editor here.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 c, float r) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawCube(Vector3 c, Vector3 s) { }
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type[] types;
		public RequireComponent(Type t) { types = new[] { t }; }
		public RequireComponent(Type t, Type t2) { types = new[] { t, t2 }; }
	}
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	[AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }
}
