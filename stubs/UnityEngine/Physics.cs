// Stand-in for Unity's physics (the engine is not on this machine): colliders as world boxes, ray casts and overlap tests; rigidbodies only record.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return Geometry.WorldBounds(transform, center, size); } }
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		// No simulation: forces are only summed.
		internal Vector3 m_Force;
		public void AddForce(Vector3 force) { m_Force += force; }
		/// <summary>
		/// The position is ignored here, so no torque results. In Unity a force applied away from
		/// the centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { m_Force += force; }
		/// <summary>
		/// Radius and distance are ignored here, so every body gets the full force along the line
		/// from the blast. Unity scales the force down with distance and applies none beyond the
		/// radius.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			m_Force += (transform.position - explosionPosition).normalized * explosionForce;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			return Engine.Objects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		// The nearest collider whose world box the ray enters (a ray starting inside a box does not hit it).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				float tEnter = 0, tExit = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = origin[i], d = dir[i], lo = b.min[i], hi = b.max[i];
					if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tEnter) { tEnter = t1; axis = i; }
					tExit = Math.Min(tExit, t2);
					if (tEnter > tExit) miss = true;
				}
				if (miss || axis < 0 || tEnter > maxDistance || tEnter >= best) continue;
				best = tEnter;
				hitInfo = new RaycastHit { collider = c, point = origin + dir * tEnter, distance = tEnter };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders(DefaultRaycastLayers | IgnoreRaycastLayer).Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 closest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				return (closest - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}
	}
}
