// Stands in for Unity's GameObject: the object tree, activation, component look-up, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfFlag = true;
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal bool dontDestroy;
		[NonSerialized] Transform t;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is assigned that is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			objectName = name;
			isAsset = Engine.assetMode;
			t = new Transform();
			t.go = this;
			components.Add(t);
			if (!isAsset) Engine.objects.Add(this);
			foreach (Type ty in types) AddComponent(ty);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (t.parentT == null || t.parentT.go.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { Engine.ChangeActive(this, () => activeSelfFlag = value); }
		public void SetActiveRecursively(bool value) { Engine.ChangeActive(this, () => SetAll(t, value)); }
		static void SetAll(Transform tr, bool value)
		{
			tr.go.activeSelfFlag = value;
			foreach (Transform c in tr.children) SetAll(c, value);
		}
		public bool CompareTag(string tg) { return tag == tg; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string typeName) { Type ty = Engine.FindType(typeName); return ty == null ? null : AddComponent(ty); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return t;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in r.types) if (GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string typeName)
		{
			foreach (Component c in components) if (!c.destroyed && (c.GetType().Name == typeName || c.GetType().FullName == typeName)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)(object)c);
			return l.ToArray();
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> l = new List<Component>();
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			Collect(t, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(Transform tr, bool includeInactive, List<T> l)
		{
			if (!includeInactive && !tr.go.activeInHierarchy) return;
			foreach (Component c in tr.go.components) if (c is T && !c.destroyed) l.Add((T)(object)c);
			foreach (Transform ch in tr.children.ToArray()) Collect(ch, includeInactive, l);
		}

		public void SendMessage(string m) { Engine.SendMessage(this, m, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v) { Engine.SendMessage(this, m, v, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v, SendMessageOptions o) { Engine.SendMessage(this, m, v, true, o); }
		public void SendMessage(string m, SendMessageOptions o) { Engine.SendMessage(this, m, null, false, o); }
		public void SendMessageUpwards(string m) { SendMessageUpwards(m, null, false); }
		public void SendMessageUpwards(string m, object v) { SendMessageUpwards(m, v, true); }
		void SendMessageUpwards(string m, object v, bool hasArg)
		{
			bool any = false;
			for (Transform tr = t; tr != null; tr = tr.parentT) any |= Engine.SendMessage(tr.go, m, v, hasArg, SendMessageOptions.DontRequireReceiver);
			if (!any) Debug.LogError("SendMessage " + m + " has no receiver!");
		}
		public void BroadcastMessage(string m) { BroadcastMessage(m, null, false); }
		public void BroadcastMessage(string m, object v) { BroadcastMessage(m, v, true); }
		void BroadcastMessage(string m, object v, bool hasArg)
		{
			bool any = false;
			foreach (Transform tr in GetComponentsInChildren<Transform>()) any |= Engine.SendMessage(tr.go, m, v, hasArg, SendMessageOptions.DontRequireReceiver);
			if (!any) Debug.LogError("BroadcastMessage " + m + " has no receiver!");
		}

		// Active objects only: by name, or by a slash path from a root object.
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int i = path.IndexOf('/');
				string first = i < 0 ? path : path.Substring(0, i);
				foreach (GameObject go in Engine.objects.ToArray())
				{
					if (go.t.parentT != null || go.name != first || !go.activeInHierarchy || go.destroyed) continue;
					Transform f = i < 0 ? go.t : go.t.Find(path.Substring(i + 1));
					if (f != null && f.go.activeInHierarchy) return f.go;
				}
				return null;
			}
			foreach (GameObject go in Engine.objects.ToArray()) if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array here, unlike Unity, which throws for a tag
			// that is not defined.
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();
		}
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			MeshFilter mf = go.AddComponent<MeshFilter>();
			mf.mesh = new Mesh();
			mf.mesh.bounds = new Bounds(Vector3.zero, Vector3.one);
			go.AddComponent<MeshRenderer>();
			// Every shape except the sphere gets a BoxCollider, and all shapes get unit-cube mesh
			// bounds here; Unity gives the capsule and cylinder a CapsuleCollider, the plane and
			// quad a MeshCollider, and each shape a real mesh of its own size.
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
