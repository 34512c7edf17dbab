// Part of the stand-in for the Unity engine (written from the callers): colliders as world boxes, raycasts, triggers.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return Up<Rigidbody>(transform); } }

		internal static T Up<T>(Transform t) where T : Component
		{
			for (; t != null; t = t.parent) { T c = t.GetComponent<T>(); if (c != null) return c; }
			return null;
		}
		// Half extents in local units, before the transform's scale.
		internal virtual Vector3 Half { get { return Vector3.zero; } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		// The world box: rotation ignored, scaled by the transform.
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(Center, s);
			Vector3 h = Vector3.Scale(Half, s);
			h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
			min = c - h; max = c + h;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Half { get { return size / 2; } }
		internal override Vector3 Center { get { return center; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Half { get { return Vector3.one * radius; } }
		internal override Vector3 Center { get { return center; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public bool detectCollisions = true;
		internal override Vector3 Half { get { return new Vector3(radius, Mathf.Max(height / 2, radius), radius); } }
		internal override Vector3 Center { get { return center; } }
		// Nothing blocks here: the move is taken whole.
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		// A force acts for one physics step; no spin, as rotation is not simulated.
		public void AddForceAtPosition(Vector3 force, Vector3 position) { if (!isKinematic) velocity += force * (0.02f / mass); }
	}

	public static class Physics
	{
		internal static List<Collider[]> touching = new List<Collider[]>();

		static List<Collider> Live()
		{
			var l = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) if (c.enabled) l.Add(c);
			return l;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Cast(ray.origin, ray.direction, 0, out hit, Mathf.Infinity, ~4, false); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Cast(origin, direction, 0, out hit, distance, layerMask, false); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Cast(origin, direction, radius, out hit, distance, layerMask, true); }

		// Slab test against each box grown by the radius. A ray starting inside a box misses it, as in Unity;
		// a sphere already inside counts as touching at 0, since nothing here stops bodies going into each other.
		static bool Cast(Vector3 o, Vector3 dir, float r, out RaycastHit hit, float maxDist, int mask, bool inside)
		{
			hit = new RaycastHit();
			dir = dir.normalized;
			float best = maxDist;
			bool found = false;
			foreach (Collider c in Live())
			{
				if (((1 << c.gameObject.layer) & mask) == 0) continue;
				Vector3 min, max;
				c.Box(out min, out max);
				min -= Vector3.one * r; max += Vector3.one * r;
				float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (Mathf.Abs(di) < 1e-8f) { miss = oi < lo || oi > hi; continue; }
					float a = (lo - oi) / di, b = (hi - oi) / di;
					if (a > b) { float s = a; a = b; b = s; }
					if (a > t0) { t0 = a; axis = i; }
					if (b < t1) t1 = b;
					miss = t0 > t1;
				}
				if (miss || t1 < 0) continue;
				float t = t0 < 0 ? 0 : t0;
				if ((t0 < 0 && !inside) || t > best || (found && t == best)) continue;
				best = t; found = true;
				Vector3 n = -dir;
				if (axis >= 0 && t0 >= 0) n = new Vector3(axis == 0 ? (dir.x > 0 ? -1 : 1) : 0, axis == 1 ? (dir.y > 0 ? -1 : 1) : 0, axis == 2 ? (dir.z > 0 ? -1 : 1) : 0);
				hit = new RaycastHit { collider = c, normal = n, point = o + dir * t - n * r };
			}
			return found;
		}

		// A collider that moves: a CharacterController, or one with a Rigidbody on it or a parent. Returns its body's object.
		static GameObject Body(Collider c)
		{
			if (c is CharacterController) return c.gameObject;
			Component b = (Component)c.attachedRigidbody ?? Collider.Up<CharacterController>(c.transform);
			return b == null ? null : b.gameObject;
		}

		static void Send(string msg, Collider a, Collider b)
		{
			a.gameObject.SendMessage(msg, b);
			GameObject body = Body(a);
			if (body != null && body != a.gameObject) body.SendMessage(msg, b);
		}

		// After each fixed step: trigger enter/exit for overlapping boxes where one is a trigger and one moves.
		internal static void Step()
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody)))
				if (!rb.isKinematic) rb.transform.position += rb.velocity * 0.02f;
			List<Collider> cols = Live();
			int n = cols.Count;
			var min = new Vector3[n]; var max = new Vector3[n]; var body = new GameObject[n];
			for (int i = 0; i < n; i++) { cols[i].Box(out min[i], out max[i]); body[i] = Body(cols[i]); }
			var now = new List<Collider[]>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					// Parts of one body do not trigger each other.
					if (!(cols[i].isTrigger || cols[j].isTrigger) || (body[i] == null && body[j] == null) || ReferenceEquals(body[i], body[j])) continue;
					Vector3 a0 = min[i], a1 = max[i], b0 = min[j], b1 = max[j];
					if (a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z)
						now.Add(new[] { cols[i], cols[j] });
				}
			List<Collider[]> before = touching;
			touching = now;
			foreach (Collider[] p in now)
				if (Find(before, p) < 0) { Send("OnTriggerEnter", p[0], p[1]); Send("OnTriggerEnter", p[1], p[0]); }
			foreach (Collider[] p in before)
				if (Find(now, p) < 0 && cols.Contains(p[0]) && cols.Contains(p[1]))
				{ Send("OnTriggerExit", p[0], p[1]); Send("OnTriggerExit", p[1], p[0]); }
		}

		static int Find(List<Collider[]> l, Collider[] p)
		{
			return l.FindIndex(q => (ReferenceEquals(q[0], p[0]) && ReferenceEquals(q[1], p[1])) || (ReferenceEquals(q[0], p[1]) && ReferenceEquals(q[1], p[0])));
		}
	}
}
