using System;
using UnityEngine;

namespace Host
{
	// What the scene builders share: objects, sprites, sounds and animation clips as placeholders.
	public static class Build
	{
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.AddComponent<T>();
			if (set != null) set(c);
			return c;
		}

		// The main camera: orthographic, one world unit a pixel, looking along +z from camZ.
		public static GameObject Camera(float camZ = -1000f)
		{
			GameObject go = Obj("Main Camera", null, 0, 0, camZ);
			go.tag = "MainCamera";
			go.Add<Camera>(c => { c.orthographic = true; c.orthographicSize = Screen.height / 2f; c.farClipPlane = 5000f; });
			return go;
		}

		// A sprite of a plain size showing the named element of its own atlas.
		public static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float w = 100, float h = 100, params string[] elements)
		{
			GameObject go = Obj(name, parent, x, y, z);
			exSprite s = go.Add<exSprite>();
			s.width = w; s.height = h;
			s.customSize = true;
			if (elements.Length == 0) elements = new[] { name };
			s.SetSprite(Atlas(elements), 0);
			return go;
		}

		public static exAtlas Atlas(params string[] names)
		{
			exAtlas a = new exAtlas { name = "Atlas" };
			a.elements = Array.ConvertAll(names, n => new exAtlas.Element { name = n, trimRect = new Rect(0, 0, 100, 100), originalWidth = 100, originalHeight = 100 });
			return a;
		}

		public static AudioClip Clip(string name, float seconds = 1f)
		{
			AudioClip c = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
			c.name = name;
			return c;
		}

		// An Animation with clips of the given names, each one second long; the first is the default.
		public static Animation Anim(this GameObject go, params string[] clips)
		{
			Animation a = go.Add<Animation>(x => x.playAutomatically = false);
			foreach (string n in clips)
			{
				AnimationClip c = UnityHost.MakeAnimationClip(n, 1f);
				a.AddClip(c, n);
				if (a.clip == null) a.clip = c;
			}
			return a;
		}

		public static exSpriteAnimation SpriteAnim(this GameObject go, params string[] clips)
		{
			exSpriteAnimation a = go.Add<exSpriteAnimation>();
			foreach (string n in clips) a.animations.Add(new exSpriteAnimClip { name = n });
			if (a.animations.Count > 0) a.defaultAnimation = a.animations[0];
			return a;
		}
	}
}
