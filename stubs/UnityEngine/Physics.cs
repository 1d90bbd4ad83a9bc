// Stand-in for the Unity engine's plain physics: a rigidbody that gravity, drag and forces move each
// frame, box colliders, and Physics.Raycast against those boxes. Contacts are not simulated: the host
// delivers them (Host.Contact).
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true;

		// A continuous force, applied over one physics step.
		public void AddForce(Vector3 force) { velocity += force * (Time.fixedDeltaTime / mass); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }

		internal void Step(float dt)
		{
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Max(0, 1 - drag * dt);
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 HalfSize { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 HalfSize { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public readonly Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest active collider whose box (axis-aligned) the ray crosses within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				// Boxes are tested axis-aligned, ignoring rotation, and a ray starting inside one
				// hits it at distance 0; Unity tests the rotated box and skips colliders holding
				// the origin.
				Vector3 lo = c.Center - c.HalfSize, hi = c.Center + c.HalfSize;
				float tmin = 0, tmax = best;
				if (!Slab(origin.x, d.x, lo.x, hi.x, ref tmin, ref tmax) || !Slab(origin.y, d.y, lo.y, hi.y, ref tmin, ref tmax) || !Slab(origin.z, d.z, lo.z, hi.z, ref tmin, ref tmax)) continue;
				if (tmin <= best && (hit.collider == null || tmin < hit.distance)) { best = tmin; hit.collider = c; hit.distance = tmin; }
			}
			return hit.collider != null;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-7f) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
			return tmin <= tmax;
		}
	}
}
