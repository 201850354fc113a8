// Stands in for Unity's physics: colliders as world boxes, Raycast/RaycastAll nearest first, Rigidbody
// gravity, forces and drag integrated each fixed step, trigger and collision messages with a plain push-out,
// and joints that hold their values. No more physics than that.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		[NonSerialized] internal bool isOn = true;
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public bool enabled { get { return isOn; } set { isOn = value; } }
		internal override bool IsEnabled { get { return isOn; } }
		internal override void SetEnabledSilently(bool v) { isOn = v; }
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		internal virtual Bounds LocalBounds() { return Renderer.LocalBoundsOf(gameObject); }
		public Bounds bounds { get { return Renderer.WorldBounds(transform, LocalBounds()); } }
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float d;
			Bounds b = bounds;
			// A ray that starts inside a collider does not hit it, as in Unity.
			if (b.Contains(ray.origin)) return false;
			// The hit is found on the collider's axis-aligned world box whatever its shape, so a
			// sphere or capsule is hit at its box, where Unity tests the true shape; hit.normal
			// stays zero, where Unity gives the surface normal.
			if (!b.IntersectRay(ray, out d) || d > distance) return false;
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			// A mesh's texture coordinate: where the hit falls across its flat face.
			if (this is MeshCollider)
			{
				// Unity reads the mesh's UVs at the hit triangle, while this takes the position
				// across the box's local x and y.
				Bounds lb = LocalBounds();
				Vector3 lp = transform.InverseTransformPoint(hit.point);
				if (lb.size.x > 0f && lb.size.y > 0f) hit.textureCoord = new Vector2((lp.x - lb.min.x) / lb.size.x, (lp.y - lb.min.y) / lb.size.y);
			}
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		internal bool sized;
		internal Vector3 c, s;
		// Until a size is set, the box fits the renderer, as a box added to a drawn object does in Unity.
		public Vector3 center { get { return sized ? c : Renderer.LocalBoundsOf(gameObject).center; } set { Fit(); c = value; } }
		public Vector3 size { get { return sized ? s : Renderer.LocalBoundsOf(gameObject).size; } set { Fit(); s = value; } }
		void Fit() { if (!sized) { Bounds b = Renderer.LocalBoundsOf(gameObject); c = b.center; s = b.size; sized = true; } }
		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBounds() { return new Bounds(center, Vector3.one * radius * 2f); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override Bounds LocalBounds() { return new Bounds(center, new Vector3(radius * 2f, height, radius * 2f)); }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		internal override Bounds LocalBounds() { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds(); }
	}

	public class PhysicMaterial : Object { public float bounciness, dynamicFriction, staticFriction; }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Vector2 textureCoord;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		/// <summary>
		/// Contacts stay empty in this stub, where Unity fills in the contact points.
		/// </summary>
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += f / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
		/// <summary>
		/// Torque is divided by mass here, where Unity divides it by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 t) { if (!isKinematic) angularVelocity += t / mass * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		/// <summary>
		/// WakeUp does nothing, and a body counts as sleeping only while its velocity is exactly
		/// zero, where Unity sleeps bodies whose motion stays below a threshold.
		/// </summary>
		public void WakeUp() { }
		public bool IsSleeping() { return velocity == Vector3.zero; }

		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= 1f / (1f + drag * dt);
			angularVelocity *= 1f / (1f + angularDrag * dt);
			Vector3 move = velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) { move.x = 0; velocity.x = 0; }
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) { move.y = 0; velocity.y = 0; }
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) { move.z = 0; velocity.z = 0; }
			transform.position += move;
			if (!freezeRotation && (constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * Mathf.Rad2Deg * dt, angularVelocity) * transform.rotation;
		}
	}

	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public struct JointLimits { public float min, max, minBounce, maxBounce; }

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right, connectedAnchor;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
	}

	public class HingeJoint : Joint
	{
		public JointSpring spring;
		public JointMotor motor;
		public JointLimits limits;
		public bool useSpring, useMotor, useLimits;
		/// <summary>
		/// The local z Euler angle is read, where Unity measures the angle about the joint's axis
		/// relative to the connected body; velocity gives the body's angular speed in radians per
		/// second, where Unity gives degrees per second about the axis.
		/// </summary>
		public float angle { get { return transform.localEulerAngles.z; } }
		public float velocity { get { Rigidbody r = rigidbody; return r != null ? r.angularVelocity.magnitude : 0f; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public const int DefaultRaycastLayers = -5;
		static readonly HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			List<Collider> l = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) { Collider col = c as Collider; if (col != null && col.isOn && !col.destroyed) l.Add(col); }
			}
			return l;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
		/// <summary>
		/// The layerMask is ignored, so every enabled collider is tested, where Unity skips
		/// colliders outside the mask.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				if (c.Raycast(ray, out h, distance)) hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(new Ray(origin, direction), distance); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hit = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }
		/// <summary>
		/// Does nothing, where Unity stops the two colliders from colliding.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b) { }

		internal static void Reset() { touching.Clear(); pairs.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

		// One fixed step: bodies move, then overlapping pairs send their enter and exit messages.
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Collider> cols = Colliders();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy || go.destroyed) continue;
				Rigidbody r = go.GetComponent<Rigidbody>();
				if (r != null) r.Integrate(dt);
			}
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					if (!a.bounds.Intersects(b.bounds)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool dynamicA = ra != null && !ra.isKinematic, dynamicB = rb != null && !rb.isKinematic;
					if (!trigger && !dynamicA && !dynamicB) continue;
					long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
					now.Add(key);
					pairs[key] = new KeyValuePair<Collider, Collider>(a, b);
					// A body frozen in place is not pushed, yet it still reports its contacts.
					Rigidbody ma = dynamicA && !Frozen(ra) ? ra : null, mb = dynamicB && !Frozen(rb) ? rb : null;
					if (!trigger && (ma != null || mb != null)) PushOut(a, b, ma, mb);
					// Only enter messages go out for a pair that keeps touching; Unity also sends
					// OnCollisionStay and OnTriggerStay each step.
					if (touching.Contains(key)) continue;
					if (trigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
					else { Send(a, "OnCollisionEnter", Hit(b, ra, rb)); Send(b, "OnCollisionEnter", Hit(a, rb, ra)); }
				}
			}
			foreach (long key in new List<long>(touching))
			{
				if (now.Contains(key)) continue;
				KeyValuePair<Collider, Collider> p = pairs[key];
				pairs.Remove(key);
				if (p.Key == null || p.Value == null) continue;
				if (p.Key.isTrigger || p.Value.isTrigger) { Send(p.Key, "OnTriggerExit", p.Value); Send(p.Value, "OnTriggerExit", p.Key); }
				else { Send(p.Key, "OnCollisionExit", Hit(p.Value, null, null)); Send(p.Value, "OnCollisionExit", Hit(p.Key, null, null)); }
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Frozen(Rigidbody r) { return (r.constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition; }

		static Collision Hit(Collider other, Rigidbody mine, Rigidbody theirs)
		{
			Vector3 v = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero);
			return new Collision { collider = other, relativeVelocity = v };
		}

		static void Send(Collider c, string message, object arg)
		{
			if (c == null) return;
			Engine.SendMessage(c.gameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject) Engine.SendMessage(r.gameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
		}

		// Moves the moving body out along the axis of least overlap and stops it along that axis.
		static void PushOut(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
		{
			Bounds ba = a.bounds, bb = b.bounds;
			int axis = -1; float best = float.MaxValue, sign = 1f;
			for (int i = 0; i < 3; i++)
			{
				if (ba.size[i] == 0f || bb.size[i] == 0f) continue;
				float overlap = Math.Min(ba.max[i], bb.max[i]) - Math.Max(ba.min[i], bb.min[i]);
				if (overlap < best) { best = overlap; axis = i; sign = ba.center[i] < bb.center[i] ? -1f : 1f; }
			}
			if (axis < 0 || best <= 0f) return;
			Vector3 push = Vector3.zero;
			push[axis] = best * sign;
			if (ra != null && rb != null) { ra.transform.position += push * 0.5f; rb.transform.position -= push * 0.5f; }
			else if (ra != null) ra.transform.position += push;
			else rb.transform.position -= push;
			foreach (Rigidbody r in new[] { ra, rb })
			{
				if (r == null) continue;
				Vector3 v = r.velocity;
				float into = r == ra ? -sign : sign;
				// Speed into the other box is zeroed with no bounce or friction whatever the
				// PhysicMaterial holds, where Unity applies the material.
				if (v[axis] * into > 0) { v[axis] = 0f; r.velocity = v; }
			}
		}
	}
}
