// Stand-in for the engine's physics: queries over axis-aligned collider bounds, rigidbody
// integration (no gravity, no collision response) and contact messages at each fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		/// <summary>Enabled colliders on active scene objects.</summary>
		static List<Collider> Colliders ()
		{
			return Engine.Live ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider> ())
				.Where (c => c.enabled).ToList ();
		}

		/// <summary>Where the ray enters the box, or null; a box that holds the origin is not hit.</summary>
		static float? Enter (Vector3 o, Vector3 d, Vector3 min, Vector3 max)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ds [i]) < 1e-9f) {
					if (os [i] < mins [i] || os [i] > maxs [i]) return null;
					continue;
				}
				float a = (mins [i] - os [i]) / ds [i], b = (maxs [i] - os [i]) / ds [i];
				tmin = Math.Max (tmin, Math.Min (a, b));
				tmax = Math.Min (tmax, Math.Max (a, b));
			}
			return tmin <= tmax && tmin > 0 ? tmin : (float?)null;
		}

		static bool Cast (Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit ();
			Vector3 d = direction.normalized;
			if (d.magnitude < 0.5f) return false;
			Vector3 grow = Vector3.one * radius;
			float best = float.PositiveInfinity;
			foreach (var c in Colliders ()) {
				Bounds b = c.bounds;
				float? t = Enter (origin, d, b.min - grow, b.max + grow);
				if (t.HasValue && t.Value <= distance && t.Value < best) {
					best = t.Value;
					hit = new RaycastHit { collider = c, point = origin + d * t.Value, distance = t.Value };
				}
			}
			return hit.collider != null;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Cast (origin, direction, 0, out hit, distance);
		}
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			return Cast (ray.origin, ray.direction, 0, out hit, distance);
		}
		public static bool SphereCast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Cast (origin, direction, radius, out hit, distance);
		}
		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Colliders ().Where (c => (c.bounds.ClosestPoint (position) - position).magnitude <= radius).ToArray ();
		}

		static bool Overlap (Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y
				&& a.min.z <= b.max.z && a.max.z >= b.min.z;
		}

		/// <summary>One fixed step: move rigidbodies by their velocity, then send contact messages.</summary>
		internal static void Simulate ()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var r in Engine.Live ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Rigidbody> ()).ToList ()) {
				if (r.isKinematic) continue;
				r.velocity = r.velocity * Math.Max (0, 1 - r.drag * dt);
				r.transform.position += r.velocity * dt;
			}
			var cs = Colliders ();
			var now = new HashSet<(Collider, Collider)> ();
			var events = new List<(Collider, Collider, bool)> ();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs [i], b = cs [j];
					// Any two colliders under one root are skipped here, whereas Unity tests such
					// pairs unless they belong to the same rigidbody.
					if (a.transform.root == b.transform.root || !Overlap (a.bounds, b.bounds)) continue;
					now.Add ((a, b));
					events.Add ((a, b, touching.Contains ((a, b))));
				}
			// Pairs that stop touching just drop out, so no OnTriggerExit or OnCollisionExit is
			// sent, unlike Unity.
			touching = now;
			// Messages go out even when neither side has a rigidbody, where Unity sends contact
			// messages only if one side has one.
			foreach (var (a, b, stay) in events) {
				if (a.isTrigger || b.isTrigger) {
					string m = stay ? "OnTriggerStay" : "OnTriggerEnter";
					a.gameObject.SendMessage (m, b);
					b.gameObject.SendMessage (m, a);
				} else {
					string m = stay ? "OnCollisionStay" : "OnCollisionEnter";
					var p = new [] { new ContactPoint { point = (a.bounds.center + b.bounds.center) * 0.5f } };
					a.gameObject.SendMessage (m, new Collision { collider = b, contacts = p });
					b.gameObject.SendMessage (m, new Collision { collider = a, contacts = p });
				}
			}
		}
	}
}
