// Stands in for Unity's Camera: Camera.main by tag, and the mapping between screen pixels and the world
// (orthographic, or a plain perspective).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 384f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public RenderTexture targetTexture;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }
		/// <summary>
		/// The aspect and pixel sizes here always cover the whole screen, ignoring rect and
		/// targetTexture; Unity takes them from the camera's viewport rect or its render target.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects.ToArray())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy || go.destroyed) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> l = new List<Camera>();
				foreach (GameObject go in Engine.objects.ToArray()) if (go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) l.Add(c); }
				return l.ToArray();
			}
		}

		// World units per pixel up and right at the given distance in front.
		float Unit(float distance)
		{
			float half = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return half / (Screen.height * 0.5f);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Transform t = transform;
			float u = Unit(p.z);
			return t.position + t.rotation * new Vector3((p.x - Screen.width * 0.5f) * u, (p.y - Screen.height * 0.5f) * u, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float u = Unit(local.z);
			if (u == 0f) u = 1e-6f;
			return new Vector3(local.x / u + Screen.width * 0.5f, local.y / u + Screen.height * 0.5f, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
		/// <summary>
		/// This renders nothing; in Unity, Render draws the camera once into its target.
		/// </summary>
		public void Render() { }
	}
}
