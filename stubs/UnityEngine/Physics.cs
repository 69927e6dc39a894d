// Stand-in for the Unity engine's physics: each Collider is a sphere or a box from its size;
// Raycast and OverlapSphere test them; trigger and collision messages come from overlap tests each
// fixed step; a Rigidbody's velocity moves its body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody> (); } }

		/// <summary>
		/// Every collider is a sphere here: this base radius is half the largest scale axis, and a
		/// MeshCollider's sharedMesh is never read. Unity tests the collider's real shape.
		/// </summary>
		internal virtual float Radius { get { Vector3 s = transform.lossyScale; return 0.5f * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z))); } }

		internal Vector3 Center { get { return transform.position; } }

		public Bounds bounds { get { float r = Radius; return new Bounds (Center, new Vector3 (r, r, r) * 2f); } }

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && gameObject.inScene; } }

		/// <summary>Distance along the ray to this collider's sphere, or -1.</summary>
		internal float Hit (Vector3 origin, Vector3 dir)
		{
			Vector3 oc = origin - Center;
			float b = Vector3.Dot (oc, dir), c = oc.sqrMagnitude - Radius * Radius;
			// When the ray starts inside the sphere, this stub reports a hit at distance 0.
			// Unity's raycasts do not detect a collider that contains the ray's origin.
			if (c <= 0f) return 0f;
			float disc = b * b - c;
			if (disc < 0f || b > 0f) return -1f;
			return -b - (float)Math.Sqrt (disc);
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z))); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		/// <summary>
		/// A box is stood in for by a sphere whose radius is half the scaled diagonal. For a unit
		/// cube that is about 0.87, so rays and overlaps hit past the faces, unlike Unity's box
		/// test.
		/// </summary>
		internal override float Radius { get { return Vector3.Scale (size, transform.lossyScale).magnitude * 0.5f; } }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// The only thing this stub does with a Rigidbody is move it by this velocity in
		/// Physics.Step. It applies no gravity, mass or forces, and does not push overlapping
		/// bodies apart as Unity does.
		/// </summary>
		public Vector3 velocity;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 GetPoint (float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>Host: the names of layers 0..n, for LayerMask.NameToLayer.</summary>
		public static List<string> LayerNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		static IEnumerable<Collider> All (int mask)
		{
			return Engine.SceneObjects ().SelectMany (g => g.components.OfType<Collider> ())
				.Where (c => c.Live && (mask & (1 << c.gameObject.layer)) != 0).ToList ();
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -5)
		{
			hit = new RaycastHit ();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in All (layerMask)) {
				float t = c.Hit (origin, d);
				if (t < 0f || t > maxDistance || t >= best) continue;
				best = t;
				Vector3 p = origin + d * t;
				hit = new RaycastHit { collider = c, point = p, distance = t, normal = (p - c.Center).normalized };
			}
			return hit.collider != null;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5)
		{
			return Raycast (origin, direction, out RaycastHit hit, maxDistance, layerMask);
		}

		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -5)
		{
			return Raycast (ray.origin, ray.direction, out hit, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask = -1)
		{
			return All (layerMask).Where (c => Vector3.Distance (c.Center, position) <= radius + c.Radius).ToArray ();
		}

		internal static void Step ()
		{
			foreach (Rigidbody b in Engine.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Rigidbody> ()).ToList ())
				b.transform.position += b.velocity * Time.fixedDeltaTime;
			List<Collider> all = All (-1).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (Vector3.Distance (a.Center, b.Center) <= a.Radius + b.Radius) now.Add ((a, b));
				}
			foreach (var p in now) Contact (p, touching.Contains (p) ? "Stay" : "Enter");
			foreach (var p in touching.Where (p => !now.Contains (p)).ToList ()) Contact (p, "Exit");
			touching.Clear ();
			touching.UnionWith (now);
		}

		static void Contact ((Collider a, Collider b) p, string phase)
		{
			if (p.a.isTrigger || p.b.isTrigger) {
				Send (p.a, "OnTrigger" + phase, p.b);
				Send (p.b, "OnTrigger" + phase, p.a);
			} else {
				Send (p.a, "OnCollision" + phase, Hit (p.a, p.b));
				Send (p.b, "OnCollision" + phase, Hit (p.b, p.a));
			}
		}

		static Collision Hit (Collider self, Collider other)
		{
			Vector3 n = (self.Center - other.Center).normalized;
			return new Collision { collider = other, contacts = new[] { new ContactPoint { point = other.Center + n * other.Radius, normal = n, thisCollider = self, otherCollider = other } } };
		}

		static void Send (Collider c, string message, object arg)
		{
			if (c.destroyed) return;
			Rigidbody body = c.attachedRigidbody;
			Engine.SendMessage (c.gameObject, message, new[] { arg });
			if (body != null && body.gameObject != c.gameObject) Engine.SendMessage (body.gameObject, message, new[] { arg });
		}
	}
}
