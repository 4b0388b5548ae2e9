// Stand-in for the Unity engine's physics: colliders, raycasts, triggers, falling bodies and a straight-walking NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds o) { Vector3 a = min, b = max, c = o.min, d = o.max; return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z; }
		internal static Bounds Of(IEnumerable<Vector3> points)
		{
			Vector3[] p = points.ToArray();
			Vector3 a = p[0], b = p[0];
			foreach (Vector3 v in p)
			{
				a = new Vector3(Math.Min(a.x, v.x), Math.Min(a.y, v.y), Math.Min(a.z, v.z));
				b = new Vector3(Math.Max(b.x, v.x), Math.Max(b.y, v.y), Math.Max(b.z, v.z));
			}
			return new Bounds((a + b) / 2, b - a);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public abstract Bounds bounds { get; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal bool Active { get { return enabled && !destroyed && gameObject.Live; } }
		/// Distance along a unit ray to the surface, or -1; the ray is ignored when it starts inside.
		internal abstract float Cast(Ray ray, out Vector3 normal);
		internal float Scale(int axis) { Vector3 s = transform.lossyScale; return Math.Abs(s[axis]); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				List<Vector3> corners = new List<Vector3>();
				for (int i = 0; i < 8; i++)
					corners.Add(transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				return Bounds.Of(corners);
			}
		}
		internal override float Cast(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size / 2, max = center + size / 2;
			float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
			int face = -1;
			for (int a = 0; a < 3; a++)
			{
				if (Math.Abs(d[a]) < 1e-9f)
				{
					if (o[a] < min[a] || o[a] > max[a]) return -1;
					continue;
				}
				float t1 = (min[a] - o[a]) / d[a], t2 = (max[a] - o[a]) / d[a];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tIn) { tIn = t1; face = a; }
				tOut = Math.Min(tOut, t2);
			}
			if (tIn > tOut || tIn < 0 || face < 0) return -1;
			Vector3 n = Vector3.zero;
			n[face] = d[face] > 0 ? -1 : 1;
			normal = transform.TransformDirection(n);
			return tIn;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		float WorldRadius { get { return radius * Math.Max(Scale(0), Math.Max(Scale(1), Scale(2))); } }
		public override Bounds bounds { get { float r = WorldRadius * 2; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r)); } }
		internal override float Cast(Ray ray, out Vector3 normal)
		{
			return Physics.CastSphere(ray, transform.TransformPoint(center), WorldRadius, out normal);
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			int o1 = (direction + 1) % 3, o2 = (direction + 2) % 3;
			r = radius * Math.Max(Scale(o1), Scale(o2));
			float half = Math.Max(0, height * Scale(direction) / 2 - r);
			Vector3 axis = Vector3.zero;
			axis[direction] = 1;
			Vector3 c = transform.TransformPoint(center), dir = transform.TransformDirection(axis);
			a = c - dir * half;
			b = c + dir * half;
		}
		public override Bounds bounds
		{
			get
			{
				Vector3 a, b; float r;
				Segment(out a, out b, out r);
				Vector3 e = new Vector3(r, r, r);
				return Bounds.Of(new[] { a - e, a + e, b - e, b + e });
			}
		}
		internal override float Cast(Ray ray, out Vector3 normal)
		{
			Vector3 a, b; float r;
			Segment(out a, out b, out r);
			normal = Vector3.zero;
			Vector3 ba = b - a, oa = ray.origin - a, d = ray.direction;
			float baba = Vector3.Dot(ba, ba);
			if (baba < 1e-9f) return Physics.CastSphere(ray, a, r, out normal);
			float along = Mathf.Clamp01(Vector3.Dot(oa, ba) / baba);
			if ((ray.origin - (a + ba * along)).magnitude < r) return -1;
			float bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa);
			float k2 = baba - bard * bard, k1 = baba * Vector3.Dot(oa, d) - baoa * bard, k0 = baba * Vector3.Dot(oa, oa) - baoa * baoa - r * r * baba;
			float best = -1;
			if (Math.Abs(k2) > 1e-9f)
			{
				float h = k1 * k1 - k2 * k0;
				if (h >= 0)
				{
					float t = (-k1 - (float)Math.Sqrt(h)) / k2, y = baoa + t * bard;
					if (t >= 0 && y > 0 && y < baba) best = t;
				}
			}
			if (best < 0)
			{
				Vector3 n;
				float ta = Physics.CastSphere(ray, a, r, out n), tb = Physics.CastSphere(ray, b, r, out n);
				if (ta >= 0 && (tb < 0 || ta < tb)) best = ta; else best = tb;
			}
			if (best < 0) return -1;
			Vector3 p = ray.GetPoint(best);
			normal = (p - (a + ba * Mathf.Clamp01(Vector3.Dot(p - a, ba) / baba))).normalized;
			return best;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static float CastSphere(Ray ray, Vector3 c, float r, out Vector3 normal)
		{
			normal = Vector3.zero;
			Vector3 oc = ray.origin - c;
			if (oc.magnitude < r) return -1;
			float b = Vector3.Dot(oc, ray.direction), h = b * b - (oc.sqrMagnitude - r * r);
			if (h < 0) return -1;
			float t = -b - (float)Math.Sqrt(h);
			if (t < 0) return -1;
			normal = (ray.GetPoint(t) - c).normalized;
			return t;
		}

		static IEnumerable<Collider> Colliders()
		{
			return Engine.objects.Where(o => o.Live).SelectMany(o => o.components).OfType<Collider>().Where(c => c.Active).ToArray();
		}

		/// The nearest enabled collider along the ray, skipping layer 2 (Ignore Raycast).
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Colliders())
			{
				if (c.gameObject.layer == 2) continue;
				Vector3 n;
				float t = c.Cast(ray, out n);
				if (t >= 0 && t <= best)
				{
					best = t;
					hit = new RaycastHit { collider = c, point = ray.GetPoint(t), normal = n };
				}
			}
			return hit.collider != null;
		}

		internal static void Reset() { touching.Clear(); }

		/// Falling bodies, walking agents, then trigger enter and exit.
		internal static void Step()
		{
			foreach (GameObject go in Engine.objects.Where(o => o.Live).ToArray())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null && !rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
					// Bodies only integrate gravity and velocity, and nothing stops them at a
					// collider, unlike Unity's solver.
					go.transform.position += rb.velocity * Time.deltaTime;
				}
				NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
				if (agent != null && agent.enabled) agent.Walk();
			}
			Collider[] all = Colliders().ToArray();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in all.Where(c => c.isTrigger))
				foreach (Collider other in all)
				{
					// Only a partner with its own Rigidbody, not shared with the trigger, fires,
					// whereas Unity also fires when just the trigger's side has one.
					if (other == trigger || other.attachedRigidbody == null || other.attachedRigidbody == trigger.attachedRigidbody) continue;
					// Overlap is tested on axis-aligned bounds, not on the true shapes Unity uses.
					if (trigger.bounds.Intersects(other.bounds)) now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
				}
			foreach (KeyValuePair<Collider, Collider> p in touching.ToArray())
				if (!now.Contains(p) && p.Key.Active && p.Value.Active) Message(p.Key, "OnTriggerExit", p.Value);
			// Only enter and exit are sent, while Unity also sends OnTriggerStay each step while
			// the pair overlaps.
			foreach (KeyValuePair<Collider, Collider> p in now)
				if (!touching.Contains(p)) Message(p.Key, "OnTriggerEnter", p.Value);
			touching = now;
		}

		static void Message(Collider to, string message, Collider other)
		{
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (b.awoken && !b.destroyed) Engine.Call(b, message, other, false);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 goal;
		bool hasGoal, stopped;

		public Vector3 destination
		{
			get { return hasGoal ? goal : transform.position; }
			set
			{
				if (stopped && hasGoal && value == goal) return;
				goal = value;
				hasGoal = true;
				stopped = false;
			}
		}
		public void Stop() { stopped = true; }

		internal void Walk()
		{
			if (!hasGoal || stopped) return;
			Vector3 p = transform.position, d = goal - p;
			// Height is held, and the agent moves in a straight line at full speed and faces its
			// heading at once, with no path, acceleration or turning rate as in Unity.
			d.y = 0;
			float left = d.magnitude;
			if (left <= 1e-4f) return;
			float step = Math.Min(speed * Time.deltaTime, left);
			transform.position = p + d / left * step;
			transform.rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
