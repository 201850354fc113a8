// Stands in for Unity's Instantiate: copies an object tree with its components' serialized fields,
// re-pointing references inside the copied tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : original as GameObject;
			if (source == null)
			{
				Object copy = (Object)CopyPlain(original);
				copy.instanceId = new Object().instanceId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasAsset = Engine.assetMode;
			Engine.assetMode = true;
			GameObject clone;
			try { clone = CloneTree(source, map); }
			finally { Engine.assetMode = wasAsset; }
			foreach (KeyValuePair<object, object> p in map) CopyFields(p.Key, p.Value, map);
			clone.name = source.name + "(Clone)";
			Transform t = clone.transform;
			t.lp = position ?? source.transform.position;
			t.lr = rotation ?? source.transform.rotation;
			if (!wasAsset)
			{
				List<GameObject> tree = new List<GameObject>();
				Engine.CollectTree(t, tree);
				foreach (GameObject go in tree) { go.isAsset = false; Engine.objects.Add(go); }
				foreach (GameObject go in tree) foreach (Component c in go.components.ToArray()) Engine.Awaken(c);
			}
			return comp != null ? (Object)map[comp] : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelfFlag;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st.children)
			{
				if (ch.destroyed) continue;
				GameObject cc = CloneTree(ch.go, map);
				cc.transform.parentT = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			if (from is GameObject || from is Transform) return;
			Component c = (Component)to;
			c.SetEnabledSilently(((Component)from).IsEnabled);
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
					if (!engine && !Serializable(f.FieldType)) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return IsEngineType(t) || t.IsSerializable;
			return t.IsSerializable && !typeof(IDictionary).IsAssignableFrom(t);
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object && map.TryGetValue(v, out m)) return m;
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in l) n.Add(Map(o, map));
				return n;
			}
			// A field holding an instance of a [Serializable] class is shared between the original
			// and the clone here; Unity serializes such fields by value, so each clone gets its
			// own copy.
			return v;
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static object CopyPlain(object o) { return memberwise.Invoke(o, null); }
	}
}
