// Stands in for Unity's rendering types: Renderer, Material, Shader, Texture2D, RenderTexture, Mesh,
// MeshFilter, TextMesh, ParticleSystem, Light. Nothing is drawn; sizes, colours and states are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// What gives an object its drawn size (a mesh, a sprite, a text), in local space.
	internal interface ILocalBounds { Bounds? LocalBounds { get; } }

	public class Renderer : Component
	{
		[NonSerialized] internal bool instanced;
		internal bool isOn = true;
		internal Material[] mats = new Material[0];
		public bool castShadows, receiveShadows;
		public int sortingOrder;
		public bool enabled { get { return isOn; } set { isOn = value; } }
		internal override bool IsEnabled { get { return isOn; } }
		internal override void SetEnabledSilently(bool v) { isOn = v; }
		public bool isVisible { get { return isOn && gameObject.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; instanced = false; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); instanced = false; } }
		// The renderer's own copy of its material, made on first use, as in Unity.
		public Material material
		{
			get { Instance(); return mats[0]; }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get { Instance(); return (Material[])mats.Clone(); }
			set { sharedMaterials = value; }
		}
		void Instance()
		{
			if (mats.Length == 0) mats = new Material[] { new Material(Shader.Find("Diffuse")) };
			if (instanced) return;
			for (int i = 0; i < mats.Length; i++)
			{
				Material m = mats[i] == null ? new Material(Shader.Find("Diffuse")) : new Material(mats[i]);
				m.name = (mats[i] == null ? "Default" : mats[i].name) + " (Instance)";
				mats[i] = m;
			}
			instanced = true;
		}

		public Bounds bounds { get { return WorldBounds(transform, LocalBoundsOf(gameObject)); } }

		internal static Bounds LocalBoundsOf(GameObject go)
		{
			foreach (Component c in go.components) { ILocalBounds b = c as ILocalBounds; Bounds? lb = b != null && !c.destroyed ? b.LocalBounds : null; if (lb != null) return lb.Value; }
			return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
		}
		internal static Bounds WorldBounds(Transform t, Bounds local)
		{
			Vector3 mn = local.min, mx = local.max;
			Bounds w = new Bounds(t.TransformPoint(mn), Vector3.zero);
			for (int i = 1; i < 8; i++)
				w.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
			return w;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		/// <summary>
		/// These four calls do nothing, so no positions, widths or colours are kept, where Unity
		/// keeps them on the line.
		/// </summary>
		public void SetVertexCount(int n) { }
		public void SetPosition(int i, Vector3 p) { }
		public void SetWidth(float a, float b) { }
		public void SetColors(Color a, Color b) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			floats = new Dictionary<string, float>(source.floats);
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string p) { Color c; return colors.TryGetValue(p, out c) ? c : Color.white; }
		public void SetColor(string p, Color c) { colors[p] = c; }
		public Texture GetTexture(string p) { Texture t; return textures.TryGetValue(p, out t) ? t : null; }
		public void SetTexture(string p, Texture t) { textures[p] = t; }
		public float GetFloat(string p) { float f; return floats.TryGetValue(p, out f) ? f : 0f; }
		public void SetFloat(string p, float f) { floats[p] = f; }
		/// <summary>
		/// Always true, where Unity answers true only for properties the shader has.
		/// </summary>
		public bool HasProperty(string p) { return true; }
		/// <summary>
		/// Only colours and textures are copied, not floats or texture offset and scale, where
		/// Unity copies every property.
		/// </summary>
		public void CopyPropertiesFromMaterial(Material m) { Material c = new Material(m); foreach (var kv in c.colors) colors[kv.Key] = kv.Value; foreach (var kv in c.textures) textures[kv.Key] = kv.Value; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		internal int w = 2, h = 2;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { w = width; h = height; pixels = Blank(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		static Color[] Blank(int width, int height) { Color[] p = new Color[Math.Max(0, width * height)]; for (int i = 0; i < p.Length; i++) p[i] = Color.white; return p; }
		public Color GetPixel(int x, int y)
		{
			if (pixels.Length == 0) return Color.white;
			// Out-of-range coordinates are clamped whatever wrapMode is, where Unity repeats them
			// when the mode is Repeat.
			x = Math.Min(Math.Max(x, 0), w - 1); y = Math.Min(Math.Max(y, 0), h - 1);
			return pixels[y * w + x];
		}
		/// <summary>
		/// One nearest pixel is returned with no blending, where Unity interpolates between
		/// neighbouring pixels.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * w), (int)(v * h)); }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] c) { if (c.Length == pixels.Length) pixels = (Color[])c.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public bool Resize(int width, int height) { w = width; h = height; pixels = Blank(width, height); return true; }
		// Reads what the screen shows; nothing is drawn here, so the pixels are blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++) for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.white);
		}
		public byte[] EncodeToPNG() { return Png.Encode(w, h, pixels); }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public int vertexCount { get { return verts.Length; } }
		public void Clear() { verts = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; colors = new Color[0]; }
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>
		/// Every normal is set to Vector3.back, where Unity computes normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = new Vector3[verts.Length]; for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.back; }
		/// <summary>
		/// The submesh argument is ignored here and in SetTriangles, so the triangle list is
		/// replaced whole.
		/// </summary>
		public void SetTriangleStrip(int[] strip, int submesh)
		{
			List<int> t = new List<int>();
			for (int i = 0; i + 2 < strip.Length; i++)
				if (i % 2 == 0) t.AddRange(new[] { strip[i], strip[i + 1], strip[i + 2] }); else t.AddRange(new[] { strip[i + 1], strip[i], strip[i + 2] });
			triangles = t.ToArray();
		}
		public void SetTriangles(int[] t, int submesh) { triangles = (int[])t.Clone(); }
		public void Optimize() { }
	}

	public class MeshFilter : Component, ILocalBounds
	{
		internal Mesh m;
		[NonSerialized] bool ownCopy;
		public Mesh sharedMesh { get { return m; } set { m = value; ownCopy = false; } }
		public Mesh mesh
		{
			get
			{
				if (m == null) { m = new Mesh(); ownCopy = true; }
				else if (!ownCopy) { Mesh c = (Mesh)Cloner.CopyPlain(m); c.name = m.name + " Instance"; m = c; ownCopy = true; }
				return m;
			}
			set { m = value; ownCopy = true; }
		}
		Bounds? ILocalBounds.LocalBounds { get { return m != null ? m.bounds : (Bounds?)null; } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true, loop = true, enableEmission = true;
		public float duration = 5f, startLifetime = 5f, startSpeed = 5f, startSize = 1f, emissionRate = 10f, playbackSpeed = 1f;
		public Color startColor = Color.white;
		[NonSerialized] float playStart = -1f;
		[NonSerialized] int emitted;
		/// <summary>
		/// Counts every particle ever passed to Emit until Clear; nothing is emitted over time or
		/// dies, where Unity counts live particles.
		/// </summary>
		public int particleCount { get { return emitted; } }
		public bool isPlaying { get { return playStart >= 0f && (loop || Time.time < playStart + duration); } }
		public bool isStopped { get { return !isPlaying; } }
		public float time { get { return playStart < 0f ? 0f : Time.time - playStart; } }
		public void Play() { playStart = Time.time; }
		public void Play(bool withChildren) { Play(); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(); }
		public void Stop() { playStart = -1f; }
		/// <summary>
		/// Children are not stopped, unlike Unity.
		/// </summary>
		public void Stop(bool withChildren) { Stop(); }
		/// <summary>
		/// Pausing resets the play time as Stop does, where Unity keeps the time so Play resumes
		/// from it.
		/// </summary>
		public void Pause() { playStart = -1f; }
		public void Clear() { emitted = 0; }
		public void Emit(int count) { emitted += count; }
		internal override void EngineAwake() { if (playOnAwake) Play(); }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public Color color = Color.white;
	}
}
