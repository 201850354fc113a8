// Stands in for the ex2D sprite plug-in, written from the scripts' calls: a sprite shows one element of an
// atlas (looked up by name) at a plain size, an animation plays its frames for its length, a font holds text.
// Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ex2D.Detail { internal static class Marker { } }

namespace ex2D { internal static class Marker { } }

public enum exAnchor { TopLeft, TopCenter, TopRight, MidLeft, MidCenter, MidRight, BotLeft, BotCenter, BotRight }

// A sheet of named sprites.
public class exAtlas : ScriptableObject
{
	[Serializable]
	public class Element
	{
		public string name;
		public Texture2D texture;
		public Rect coords, trimRect;
		public int originalWidth, originalHeight;
	}

	public Element[] elements = new Element[0];
	public Texture2D texture;
	public Material material;

	public int GetIndexByName(string name)
	{
		for (int i = 0; i < elements.Length; i++) if (elements[i].name == name) return i;
		return -1;
	}
}

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class exPlane : MonoBehaviour
{
	public exAnchor anchor = exAnchor.MidCenter;
	public Camera renderCamera;
	public Vector2 offset;
	public float width = 100f, height = 100f;
}

public class exSpriteBase : exPlane
{
	public Vector2 scale = Vector2.one;
	public bool HFlip, VFlip;
	public Color color = Color.white;
}

public class exSprite : exSpriteBase, ILocalBounds
{
	public exAtlas atlas;
	public int index = -1;
	public bool customSize, trimTexture = true, useAtlas = true;

	public exAtlas.Element GetCurrentElement() { return atlas != null && index >= 0 && index < atlas.elements.Length ? atlas.elements[index] : null; }

	public void SetSprite(exAtlas atlas, int index) { SetSprite(atlas, index, true); }
	public void SetSprite(exAtlas atlas, int index, bool resize)
	{
		this.atlas = atlas;
		this.index = index;
		exAtlas.Element e = GetCurrentElement();
		if (resize && e != null && !customSize) { width = e.trimRect.width > 0 ? e.trimRect.width : width; height = e.trimRect.height > 0 ? e.trimRect.height : height; }
	}
	// Nothing is drawn, so there is no mesh to rebuild.
	public void UpdateMesh(Mesh mesh) { }
	public void ForceUpdateMesh(Mesh mesh) { }
	public string SpriteName { get { exAtlas.Element e = GetCurrentElement(); return e != null ? e.name : null; } }
	Bounds? ILocalBounds.LocalBounds { get { return new Bounds(Vector3.zero, new Vector3(width * scale.x, height * scale.y, 0f)); } }
}

public class exSpriteFont : exSpriteBase, ILocalBounds
{
	public string text = "";
	public Color topColor = Color.white, botColor = Color.white;
	public float lineSpacing, tracking;
	/// <summary>
	/// The size is fixed at 20 units per character (at least one) by 30 high, whatever the font,
	/// spacing or tracking, so "abc" gives 60 by 30; ex2D sizes text from the font's glyphs.
	/// </summary>
	Bounds? ILocalBounds.LocalBounds { get { return new Bounds(Vector3.zero, new Vector3(Math.Max(1, text.Length) * 20f, 30f, 0f)); } }
}

[Serializable]
public class exSpriteAnimClip : ScriptableObject
{
	[Serializable]
	public class FrameInfo { public string textureGUID; public float length; public exAtlas atlas; public int index; }
	public enum StopAction { DoNothing, DefaultSprite, Hide, Destroy }
	public WrapMode wrapMode = WrapMode.Once;
	public StopAction stopAction;
	public float length = 1f, speed = 1f;
	public List<FrameInfo> frameInfos = new List<FrameInfo>();
}

// Plays a sprite's clips by name, each for its length (or looping).
public class exSpriteAnimation : MonoBehaviour
{
	public exSpriteAnimClip defaultAnimation;
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	public bool playAutomatically;
	[NonSerialized] exSpriteAnimClip current;
	[NonSerialized] float started;
	[NonSerialized] exAtlas defaultAtlas;
	[NonSerialized] int defaultIndex = -1;

	exSpriteAnimClip Clip(string name) { return animations.Find(c => c != null && c.name == name); }

	void Awake()
	{
		exSprite s = GetComponent<exSprite>();
		if (s != null) { defaultAtlas = s.atlas; defaultIndex = s.index; }
		if (playAutomatically && defaultAnimation != null) Play(defaultAnimation.name);
	}

	public void Play(string name) { Play(name, 0); }
	public void Play(string name, int frame)
	{
		exSpriteAnimClip c = Clip(name);
		if (c == null) return;
		current = c;
		started = Time.time;
		SetFrame(name, frame);
	}
	public void PlayDefault() { if (defaultAnimation != null) Play(defaultAnimation.name); }
	public void Stop()
	{
		exSpriteAnimClip c = current;
		current = null;
		if (c == null) return;
		if (c.stopAction == exSpriteAnimClip.StopAction.DefaultSprite) SetDefaultSprite();
		else if (c.stopAction == exSpriteAnimClip.StopAction.Hide && renderer != null) renderer.enabled = false;
		else if (c.stopAction == exSpriteAnimClip.StopAction.Destroy) Destroy(gameObject);
	}
	public void Pause() { current = null; }
	public bool IsPlaying() { return current != null; }
	public bool IsPlaying(string name) { return current != null && current.name == name; }
	public exSpriteAnimClip GetCurrentAnimation() { return current; }
	public void SetDefaultSprite()
	{
		exSprite s = GetComponent<exSprite>();
		if (s != null && defaultAtlas != null) s.SetSprite(defaultAtlas, defaultIndex);
	}
	public void SetFrame(string name, int frame)
	{
		exSpriteAnimClip c = Clip(name);
		exSprite s = GetComponent<exSprite>();
		if (c == null || s == null || frame < 0 || frame >= c.frameInfos.Count) return;
		exSpriteAnimClip.FrameInfo f = c.frameInfos[frame];
		if (f.atlas != null) s.SetSprite(f.atlas, f.index);
	}

	void Update()
	{
		// After Play only the chosen frame is set, so a clip never moves on to its later frames
		// here, unlike ex2D's component, which steps through them as time passes; a Loop or
		// PingPong clip just keeps that sprite until stopped.
		if (current == null || current.wrapMode == WrapMode.Loop || current.wrapMode == WrapMode.PingPong) return;
		if (Time.time - started >= current.length / Mathf.Max(current.speed, 1e-6f)) Stop();
	}
}
