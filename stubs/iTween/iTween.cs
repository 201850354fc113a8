// Stands in for the iTween plug-in, written from the scripts' calls: each tween is a component on the tweened
// object that moves its value over "time" after "delay" (linear easing), a new tween of the same kind replaces
// the running one, and "oncomplete" is sent with "oncompleteparams" to "oncompletetarget" when it ends.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
		easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
		easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
		easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	float duration, delay, elapsed;
	bool begun;
	LoopType loop;
	Vector3 from, to;
	Color[] fromColors, toColors;
	Renderer[] renderers;

	// Keys in any case; whole numbers widened to floats.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd count drops the last key without notice, where iTween's Hash logs an error and
		// gives null; Hash("time", 1, "delay") gives a table holding only time = 1f.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			object v = args[i + 1];
			if (v is int) v = (float)(int)v;
			else if (v is double) v = (float)(double)v;
			h[((string)args[i]).ToLowerInvariant()] = v;
		}
		return h;
	}

	/// <summary>
	/// Does nothing here; iTween's own Init starts a zero-length MoveBy on the object.
	/// </summary>
	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scalefrom", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateAdd(GameObject target, Vector3 amount, float time) { RotateAdd(target, Hash("amount", amount, "time", time)); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotateadd", args); }
	public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakeposition", args); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { ShakeRotation(target, Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }

	public static void Stop(GameObject target) { Stop(target, false); }
	public static void Stop(GameObject target, bool includeChildren)
	{
		if (target == null) return;
		foreach (iTween t in includeChildren ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents<iTween>()) Destroy(t);
	}
	public static void Stop() { foreach (iTween t in FindObjectsOfType(typeof(iTween))) Destroy(t); }
	public static void StopByName(string name) { foreach (iTween t in FindObjectsOfType(typeof(iTween))) if ((t.args["name"] as string) == name) Destroy(t); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		if (target == null) return;
		foreach (iTween old in target.GetComponents<iTween>()) if (Family(old.kind) == Family(kind)) { old.kind = null; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = Float(args, "time", 1f);
		t.delay = Float(args, "delay", 0f);
		object lt = args["looptype"];
		t.loop = lt is LoopType ? (LoopType)lt : lt is string ? (LoopType)System.Enum.Parse(typeof(LoopType), (string)lt, true) : LoopType.none;
		if (kind == "scalefrom") { Vector3 s = target.transform.localScale; target.transform.localScale = Target(args, "scale", s, s); }
	}

	static string Family(string kind) { return kind == "scalefrom" ? "scale" : kind == "moveby" ? "move" : kind; }
	static float Float(Hashtable a, string key, float d) { object v = a[key]; return v is float ? (float)v : d; }
	static Vector3 Target(Hashtable a, string key, Vector3 current, Vector3 d)
	{
		object v = a[key];
		Vector3 r = v is Vector3 ? (Vector3)v : v is Transform ? (key == "position" ? ((Transform)v).position : ((Transform)v).localScale) : d;
		return new Vector3(Float(a, "x", r.x), Float(a, "y", r.y), Float(a, "z", r.z));
	}

	bool Local { get { object v = args["islocal"]; return v is bool && (bool)v; } }
	Vector3 Position { get { return Local ? transform.localPosition : transform.position; } set { if (Local) transform.localPosition = value; else transform.position = value; } }

	void Begin()
	{
		begun = true;
		switch (kind)
		{
			case "move": from = Position; to = Target(args, "position", from, from); break;
			case "moveby": from = Vector3.zero; to = Target(args, "amount", Vector3.zero, Vector3.zero); break;
			case "scale": from = transform.localScale; to = Target(args, "scale", from, from); break;
			case "scalefrom": to = Target(args, "scale", Vector3.one, Vector3.one); from = transform.localScale; break;
			case "rotate": from = transform.eulerAngles; to = Target(args, "rotation", from, from); break;
			case "rotateadd": from = Vector3.zero; to = Target(args, "amount", Vector3.zero, Vector3.zero); break;
			case "punchscale": from = transform.localScale; to = Target(args, "amount", Vector3.zero, Vector3.zero); break;
			case "shakeposition": from = transform.localPosition; to = Target(args, "amount", Vector3.zero, Vector3.zero); break;
			case "shakerotation": from = transform.localEulerAngles; to = Target(args, "amount", Vector3.zero, Vector3.zero); break;
			case "color":
				object inc = args["includechildren"];
				renderers = inc is bool && !(bool)inc ? GetComponents<Renderer>() : GetComponentsInChildren<Renderer>();
				fromColors = new Color[renderers.Length];
				toColors = new Color[renderers.Length];
				for (int i = 0; i < renderers.Length; i++)
				{
					Color c = fromColors[i] = renderers[i].material.color;
					if (args["color"] is Color) c = (Color)args["color"];
					toColors[i] = new Color(Float(args, "r", c.r), Float(args, "g", c.g), Float(args, "b", c.b), Float(args, "alpha", Float(args, "a", c.a)));
				}
				break;
		}
	}

	void Update()
	{
		if (kind == null) return;
		if (delay > 0f) { delay -= Time.deltaTime; if (delay > 0f) return; }
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(t);
		if (t < 1f) return;
		// A looping tween here restarts at once and never sends oncomplete; iTween's own sends it
		// at the end of every cycle.
		if (loop != LoopType.none)
		{
			elapsed = 0f;
			last = 0f;
			if (loop == LoopType.pingPong) { Vector3 f = from; from = to; to = f; Color[] c = fromColors; fromColors = toColors; toColors = c; }
			return;
		}
		string done = kind;
		kind = null;
		Destroy(this);
		object method = args["oncomplete"];
		if (method is string && done != null)
		{
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			if (args.ContainsKey("oncompleteparams")) target.SendMessage((string)method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			else target.SendMessage((string)method, SendMessageOptions.DontRequireReceiver);
		}
	}

	// MoveBy and RotateAdd add the step since the last frame, so other moves of the object still count.
	float last;
	void Apply(float t)
	{
		float fade = 1f - t;
		Vector3 step = to * (t - last);
		last = t;
		switch (kind)
		{
			case "move": Position = Vector3.Lerp(from, to, t); break;
			case "moveby": transform.Translate(step, Space.Self); break;
			case "scale": case "scalefrom": transform.localScale = Vector3.Lerp(from, to, t); break;
			case "rotate": transform.eulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t)); break;
			case "rotateadd": transform.Rotate(step, Space.Self); break;
			case "punchscale": transform.localScale = from + to * (t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 4f) * fade); break;
			case "shakeposition": transform.localPosition = from + (t >= 1f ? Vector3.zero : Vector3.Scale(to, Random.insideUnitSphere) * fade); break;
			case "shakerotation": transform.localEulerAngles = from + (t >= 1f ? Vector3.zero : Vector3.Scale(to, Random.insideUnitSphere) * fade); break;
			case "color":
				for (int i = 0; i < renderers.Length; i++) if (renderers[i] != null) renderers[i].material.color = Color.Lerp(fromColors[i], toColors[i], t);
				break;
		}
	}
}
