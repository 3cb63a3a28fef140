// Stand-in for the Unity engine's physics, kept plain: a BoxCollider is an axis-aligned box (size)
// at its object's position, a Rigidbody moves by its velocity at each fixed step, and overlaps
// send the trigger and collision messages. WheelCollider.rpm follows its rigidbody's forward speed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force * Engine.FixedStep; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			min = transform.position - size * 0.5f;
			max = transform.position + size * 0.5f;
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float steerAngle;
		public float rpm
		{
			get
			{
				Rigidbody body = attachedRigidbody;
				if (!body) return 0;
				return body.transform.InverseTransformDirection(body.velocity).z / (2 * Mathf.PI * radius) * 60f;
			}
		}
	}

	public class Collision
	{
		public Transform transform;
	}

	public static class Physics
	{
		internal static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, ~4); }

		// The nearest box on the mask's layers; a ray that starts inside a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out Vector3 min, out Vector3 max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(dir[i]) < 1e-9f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter < 0 || enter > exit || enter > maxDistance) continue;
				maxDistance = enter;
				hit.collider = c;
				hit.distance = enter;
				hit.transform = c.attachedRigidbody ? c.attachedRigidbody.transform : c.transform;
			}
			return hit.collider != null;
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.Box(out _, out _)) all.Add(col);
			return all;
		}

		// Moves the bodies, then compares the overlapping pairs (at least one side with a rigidbody)
		// with the last step's: a pair with a trigger gets OnTriggerEnter/Stay/Exit, a solid pair
		// OnCollisionEnter, on both sides' objects (a rigidbody's object on its side).
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.rigidbody) go.transform.position += go.rigidbody.velocity * dt;
			List<Collider> all = Colliders();
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((!ra && !rb) || (ra && ra == rb) || !Overlap(a, b)) continue;
					now[(a, b)] = contacts.TryGetValue((a, b), out bool trigger) ? trigger : a.isTrigger || b.isTrigger;
				}
			Dictionary<(Collider, Collider), bool> before = contacts;
			contacts = now;
			foreach (KeyValuePair<(Collider, Collider), bool> pair in now)
			{
				if (!before.ContainsKey(pair.Key)) Send(pair.Key.Item1, pair.Key.Item2, pair.Value ? "OnTriggerEnter" : "OnCollisionEnter");
				else if (pair.Value) Send(pair.Key.Item1, pair.Key.Item2, "OnTriggerStay");
			}
			foreach (KeyValuePair<(Collider, Collider), bool> pair in before)
				if (pair.Value && !now.ContainsKey(pair.Key)) Send(pair.Key.Item1, pair.Key.Item2, "OnTriggerExit");
		}

		static bool Overlap(Collider a, Collider b)
		{
			a.Box(out Vector3 amin, out Vector3 amax);
			b.Box(out Vector3 bmin, out Vector3 bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		// Skipped once either side is gone or inactive, as an earlier message may have switched it off.
		static void Send(Collider a, Collider b, string message)
		{
			if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
			bool collision = message == "OnCollisionEnter";
			Engine.Deliver(Receiver(a), message, collision ? new Collision { transform = Receiver(b).transform } : (object)b);
			Engine.Deliver(Receiver(b), message, collision ? new Collision { transform = Receiver(a).transform } : (object)a);
		}
		static GameObject Receiver(Collider c) { return c.attachedRigidbody ? c.attachedRigidbody.gameObject : c.gameObject; }
	}
}
