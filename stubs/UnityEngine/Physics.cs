// Stand-in for the Unity engine API: a plain physics step (gravity, drag, pushing bodies out of
// solid colliders, collision and trigger messages), raycasts, and the orthographic main camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 m_velocity, m_force;
		internal bool m_sleeping;
		public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; m_sleeping = false; } }
		public void Sleep() { m_sleeping = true; m_velocity = Vector3.zero; m_force = Vector3.zero; }
		public void WakeUp() { m_sleeping = false; }
		public void AddForce(Vector3 force) { m_force = m_force + force; m_sleeping = false; }
		internal bool Frozen(int axis) { return ((int)constraints & (2 << axis)) != 0; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		/// <summary>The world box: the local box turned and scaled with its transform.</summary>
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 c = t.TransformPoint(LocalCenter), h = Vector3.Scale(LocalSize, t.lossyScale) * 0.5f;
				Quaternion q = t.rotation;
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					Vector3 axis = Vector3.zero;
					axis[i] = h[i];
					Vector3 w = q * axis;
					e = e + new Vector3(Mathf.Abs(w.x), Mathf.Abs(w.y), Mathf.Abs(w.z));
				}
				return new Bounds(c, e * 2);
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// The sphere is treated as a cube with side 2 * radius, scaled per axis and rotated with
		/// its transform, so its bounds grow when it turns; Unity uses a true sphere scaled by the
		/// largest axis.
		/// </summary>
		internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
	}

	/// <summary>
	/// Holds only the other collider, whereas Unity's Collision also carries contact points and the
	/// relative velocity.
	/// </summary>
	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { Rigidbody r = rigidbody; return r != null ? r.gameObject : collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> s_touching = new HashSet<long>();
		static Dictionary<long, Collider[]> s_pairs = new Dictionary<long, Collider[]>();
		static Dictionary<Collider, int> s_ids = new Dictionary<Collider, int>();
		static int s_nextId;

		internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); s_touching.Clear(); s_pairs.Clear(); s_ids.Clear(); }
		static int Id(Collider c) { int id; if (!s_ids.TryGetValue(c, out id)) s_ids[c] = id = ++s_nextId; return id; }

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.s_objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}
		static bool Moving(Rigidbody r) { return r != null && !r.m_sleeping && !r.isKinematic; }

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.s_objects.ToArray())
			{
				Rigidbody r = go.GetComponent<Rigidbody>();
				if (!go.activeInHierarchy || !Moving(r)) continue;
				Vector3 v = r.m_velocity + r.m_force * (dt / r.mass);
				if (r.useGravity) v = v + gravity * dt;
				v = v * Mathf.Max(0, 1 - r.drag * dt);
				for (int i = 0; i < 3; i++) if (r.Frozen(i)) v[i] = 0;
				r.m_velocity = v;
				r.m_force = Vector3.zero;
				go.transform.position = go.transform.position + v * dt;
			}
			List<Collider> cols = Colliders();
			cols.Sort((a, b) => a.bounds.center.y.CompareTo(b.bounds.center.y));
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || a.m_destroyed || b.m_destroyed) continue;
					if (!a.bounds.Intersects(b.bounds)) continue;
					if (!a.isTrigger && !b.isTrigger) PushOut(a, b, ra, rb);
					int ia = Id(a), ib = Id(b);
					long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
					now.Add(key);
					s_pairs[key] = new Collider[] { a, b };
					if (!s_touching.Contains(key)) entered.Add(new Collider[] { a, b });
				}
			List<Collider[]> exited = new List<Collider[]>();
			foreach (long key in s_touching)
				if (!now.Contains(key) && s_pairs.ContainsKey(key)) exited.Add(s_pairs[key]);
			s_touching = now;
			foreach (Collider[] p in entered) Notify(p[0], p[1], p[0].isTrigger || p[1].isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
			// Collision pairs that part send nothing, and touching pairs get no Stay messages,
			// unlike Unity, which also sends OnCollisionExit, OnCollisionStay and OnTriggerStay.
			foreach (Collider[] p in exited)
				if (p[0].isTrigger || p[1].isTrigger) Notify(p[0], p[1], "OnTriggerExit");
		}

		// The moving body (the upper one when both move) is pushed back out along the axis of least
		// overlap that it may move in, and its velocity on that axis is zeroed.
		static void PushOut(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
		{
			Collider mover = b, other = a;
			Rigidbody body = rb;
			if (!Moving(rb) || (Moving(ra) && a.bounds.center.y > b.bounds.center.y)) { mover = a; other = b; body = ra; }
			if (!Moving(body)) return;
			Bounds m = mover.bounds, o = other.bounds;
			int best = -1;
			float push = 0;
			// Only x and y are tried, so an overlap is never resolved along z, unlike Unity's 3D
			// solver.
			for (int i = 0; i < 2; i++)
			{
				if (body.Frozen(i)) continue;
				float up = o.max[i] - m.min[i], down = m.max[i] - o.min[i];
				float d = up < down ? up : -down;
				if (best < 0 || Mathf.Abs(d) < Mathf.Abs(push)) { best = i; push = d; }
			}
			if (best < 0) return;
			Vector3 move = Vector3.zero;
			move[best] = push;
			body.transform.position = body.transform.position + move;
			Vector3 v = body.m_velocity;
			if (v[best] * push < 0) v[best] = 0;
			if (best == 1 && push > 0) v.x = 0;	// resting on it: it stops there
			body.m_velocity = v;
		}

		static void Notify(Collider a, Collider b, string message)
		{
			bool trigger = message != "OnCollisionEnter";
			Send(a, b, message, trigger);
			Send(b, a, message, trigger);
		}
		static void Send(Collider self, Collider other, string message, bool trigger)
		{
			if (self.m_destroyed || other.m_destroyed) return;
			object arg = trigger ? other : new Collision { collider = other };
			Engine.Send(self.gameObject, message, arg, true, false);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject && !r.m_destroyed) Engine.Send(r.gameObject, message, arg, true, false);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				float d;
				if (RayBox(ray, c.bounds, out d) && d < nearest)
				{
					nearest = d;
					hit.collider = c; hit.distance = d;
				}
			}
			return hit.collider != null;
		}
		/// <summary>
		/// Every collider is tested as its world box, whatever its shape; a ray starting inside a
		/// box hits it with a negative distance (tmin), whereas Unity's Raycast ignores colliders
		/// that contain the origin.
		/// </summary>
		static bool RayBox(Ray ray, Bounds b, out float dist)
		{
			float tmin = float.MinValue, tmax = float.MaxValue;
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < b.min[i] || o > b.max[i]) return false;
					continue;
				}
				float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmax < 0) return false;
			dist = tmin;
			return true;
		}
	}

	/// <summary>An orthographic camera looking along +z; Camera.main is the one tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			// The camera's rotation and the point's z are ignored here, whereas Unity uses the
			// camera's transform and projection.
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z), Vector3.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
	}
}
