using System;
using UnityEngine;

namespace Host
{
	// Blank stand-ins for the game's art and sound, which are not here: a silent clip of one second, a blank
	// texture, a plain material. Prefabs are not guessed: the scene builders register them.
	public static class Placeholders
	{
		public static UnityEngine.Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(UnityEngine.Object))
				type = path.Contains("Sound") || path.Contains("Guttural") ? typeof(AudioClip)
					: path.Contains("Texture") ? typeof(Texture2D)
					: path.StartsWith("TableCloth") ? typeof(Material) : null;
			if (type == typeof(AudioClip)) return Build.Clip(name);
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(64, 64) { name = name };
			if (type == typeof(Material)) return new Material(Shader.Find("Unlit/Transparent")) { name = name };
			return null;
		}
	}
}
