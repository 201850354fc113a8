// Stands in for Unity's player loop: lifecycle messages, the frame order, coroutines, Invoke, SendMessage,
// Destroy at the end of the frame and level loading. Internal; the host drives it through UnityHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static bool assetMode;   // objects made now are assets (prefabs): no lifecycle, not in the scene
		internal static bool building;    // a scene is being built: Awake waits until it is whole
		internal static string pendingLevel;
		internal static int frame;
		static long wakes;
		internal static bool inFixed;

		internal class InvokeEntry { internal MonoBehaviour owner; internal string method; internal float time, rate; }

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { t = a.GetType(name); } catch { t = null; }
				if (t != null && typeof(Component).IsAssignableFrom(t)) break;
				t = null;
			}
			return types[name] = t;
		}

		// A method of the script by name, any visibility, declared on its own type or a base script type.
		internal static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethodDefinition) { m = mi; break; }
				if (m != null) break;
			}
			return methods[key] = m;
		}

		// Calls a method of the script by name; an exception is logged and the frame goes on, as in Unity.
		internal static object Invoke(Component c, string name, object[] args, bool logMissing)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = Find(c.GetType(), name, 0); args = new object[0]; }
			if (m == null)
			{
				if (logMissing) Debug.LogError("Method '" + name + "' not found on " + c.GetType().Name);
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && args[0] is IConvertible && !ps[0].ParameterType.IsInstanceOfType(args[0]) && ps[0].ParameterType.IsPrimitive)
				args = new object[] { Convert.ChangeType(args[0], ps[0].ParameterType) };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		internal static void LogException(Exception e)
		{
			string where = "";
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (!line.Contains("UnityEngine.") && !line.Contains("System.")) { where = line.Trim(); break; }
			Debug.LogError(e.GetType().Name + ": " + e.Message + (where.Length > 0 ? "\n  " + where : ""));
		}

		// A lifecycle message: only to scripts; Start and the like may be coroutines.
		internal static void Call(Component c, string name)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || Find(c.GetType(), name, 0) == null) return;
			object r = Invoke(c, name, new object[0], false);
			if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, name);
		}

		internal static bool SendMessage(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			if (go != null && go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || c.destroyed) continue;
					if (Find(c.GetType(), name, 1) == null && Find(c.GetType(), name, 0) == null) continue;
					any = true;
					object r = Invoke(c, name, hasArg ? new object[] { value } : new object[0], false);
					if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, name);
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver && go != null && go.activeInHierarchy)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		// Awake, then OnEnable, once the component's object is in the scene and active.
		internal static void Awaken(Component c)
		{
			if (c.awakened || c.go.isAsset || building || !c.go.activeInHierarchy || c.destroyed) return;
			c.awakened = true;
			c.wakeOrder = ++wakes;
			c.EngineAwake();
			Call(c, "Awake");
			if (c.IsEnabled && !c.destroyed && c.go.activeInHierarchy) Call(c, "OnEnable");
		}

		// A built scene wakes in the order its objects were made.
		internal static void AwakenAll()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Awaken(c);
		}

		// Runs a change that may turn objects of the subtree on or off, and sends the messages that follow.
		internal static void ChangeActive(GameObject root, Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root.transform, tree);
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
			change();
			if (root.isAsset || building) return;
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject go = tree[i];
				bool now = go.activeInHierarchy;
				if (now == before[i] || go.destroyed) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (now) { if (!c.awakened) Awaken(c); else if (c.IsEnabled) Call(c, "OnEnable"); }
					else if (c.awakened && c.IsEnabled) Call(c, "OnDisable");
				}
				if (!now) coroutines.RemoveAll(co => co.owner != null && co.owner.go == go);
			}
		}

		internal static void CollectTree(Transform t, List<GameObject> into)
		{
			into.Add(t.go);
			foreach (Transform c in t.children) CollectTree(c, into);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, methodName = name, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && (name == null || co.methodName == name)) Finish(co, false);
		}

		internal static void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray()) if (co.root == routine) Finish(co, false);
		}

		static void Finish(Coroutine co, bool resumeWaiters)
		{
			co.done = true;
			coroutines.Remove(co);
			if (!resumeWaiters) return;
			foreach (Coroutine w in co.waiters.ToArray()) if (!w.done) Advance(w);
			co.waiters.Clear();
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { Finish(co, false); return; }
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); Finish(co, false); return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co, true); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				Coroutine other = y as Coroutine;
				if (other != null)
				{
					if (other.done) continue;
					co.waitKind = 4;
					other.waiters.Add(co);
					return;
				}
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null) { co.waitKind = 1; co.waitUntil = Time.time + ws.seconds; return; }
				if (y is WaitForEndOfFrame) { co.waitKind = 2; co.waitFrame = frame; return; }
				if (y is WaitForFixedUpdate) { co.waitKind = 3; co.waitFrame = frame; return; }
				// Any other yielded value resumes on the next frame here, while Unity waits for
				// the yield instructions it knows, such as an async operation, to complete.
				co.waitKind = 0; co.waitFrame = frame;
				return;
			}
		}

		static void ResumeWhere(Func<Coroutine, bool> due)
		{
			foreach (Coroutine co in coroutines.ToArray()) if (!co.done && coroutines.Contains(co) && due(co)) Advance(co);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });
		}

		// ---- destroying ----
		internal static void Destroy(Object o, float t)
		{
			if ((object)o == null || o.destroyed) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
				DestroyTree(go);
				return;
			}
			Component c = o as Component;
			if (c != null)
			{
				if (c is Transform) { DestroyNow(c.go); return; }
				if (c.awakened && c.IsEnabled && c.go.activeInHierarchy) Call(c, "OnDisable");
				if (c.awakened) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
				coroutines.RemoveAll(co => co.owner == (object)c);
				invokes.RemoveAll(i => i.owner == (object)c);
				return;
			}
			o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.go);
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (c.awakened && c.IsEnabled && active) Call(c, "OnDisable");
				if (c.awakened) Call(c, "OnDestroy");
			}
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				coroutines.RemoveAll(co => co.owner == (object)c);
				invokes.RemoveAll(i => i.owner == (object)c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// ---- the frame ----
		internal static void Step()
		{
			frame++;
			Time.frameCount = frame;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			RunStarts();
			inFixed = true;
			// FixedUpdate and the physics step run exactly once per frame here; Unity runs them at
			// the fixed timestep, which can be zero or several times in one frame.
			ForEachScript("FixedUpdate");
			Physics.Step();
			inFixed = false;
			ResumeWhere(co => co.waitKind == 3);
			ForEachScript("Update");
			RunInvokes();
			ResumeWhere(co => (co.waitKind == 0 && co.waitFrame < frame) || (co.waitKind == 1 && Time.time >= co.waitUntil - 1e-4f));
			// Scripts added during Update start before the frame ends, as in Unity.
			RunStarts();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) if (c.awakened && !c.destroyed && !(c is MonoBehaviour)) c.EngineUpdate();
			ForEachScript("LateUpdate");
			ResumeWhere(co => co.waitKind == 2);
			EndOfFrame();
		}

		// Scripts start in the order they woke: a built scene's in the order its objects were made, scripts
		// added later in the order they were added.
		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				List<MonoBehaviour> due = new List<MonoBehaviour>();
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy) foreach (Component c in go.components) if (c is MonoBehaviour && c.awakened && !((MonoBehaviour)c).started) due.Add((MonoBehaviour)c);
				due.Sort((a, b) => a.wakeOrder.CompareTo(b.wakeOrder));
				foreach (MonoBehaviour mb in due)
				{
					if (mb.started || !mb.isEnabled || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					any = true;
					Call(mb, "Start");
				}
			}
		}

		static void ForEachScript(string message)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && mb.isEnabled && !mb.destroyed && go.activeInHierarchy) Call(mb, message);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (Time.time < i.time - 1e-4f || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.time += Math.Max(i.rate, Time.deltaTime);
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.owner.go.activeInHierarchy) Invoke(i.owner, i.method, new object[0], true);
			}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
			{
				if (Time.time < p.Value - 1e-4f) continue;
				pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		internal static void LoadLevelNow(string name)
		{
			Action build;
			if (!UnityHost.scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.dontDestroy) DestroyNow(go);
			List<GameObject> kept = new List<GameObject>(objects);
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			building = true;
			try { build(); }
			finally { building = false; }
			AwakenAll();
			// Only objects that survived the load get OnLevelWasLoaded here; in Unity the scripts
			// of the newly loaded scene receive it as well.
			foreach (GameObject go in kept)
				if (!go.destroyed) SendMessage(go, "OnLevelWasLoaded", Application.loadedLevel, true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
