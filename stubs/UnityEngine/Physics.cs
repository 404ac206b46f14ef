// Stand-in for the Unity engine: colliders as axis-aligned boxes, raycasts, overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		internal bool Live
		{
			get { return !m_Destroyed && m_Enabled && gameObject.activeInHierarchy && transform.lossyScale.x * transform.lossyScale.y * transform.lossyScale.z != 0; }
		}

		/// <summary>
		/// World bounds from the world position and world scale.
		/// </summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			// The box stays axis-aligned, ignores the transform's rotation and has no center
			// offset, unlike Unity, where a box collider turns with its transform and can be
			// offset by its center.
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position;
			Vector3 size = Vector3.Scale(s, LocalSize);
			Vector3 e = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2;
			min = c - e;
			max = c + e;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a0, a1, b0, b1;
			Bounds(out a0, out a1);
			other.Bounds(out b0, out b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalSize { get { return size; } }
	}

	/// <summary>
	/// A unit box.
	/// </summary>
	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest hit within the distance; a collider holding the ray's origin is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in EngineHost.s_Colliders)
			{
				if (!c.Live)
				{
					continue;
				}
				Vector3 min, max;
				c.Bounds(out min, out max);
				float t;
				if (Hit(ray, min, max, out t) && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo.m_Collider = c;
					hitInfo.m_Point = ray.origin + ray.direction * t;
				}
			}
			return hitInfo.m_Collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in EngineHost.s_Colliders)
			{
				if (!c.Live)
				{
					continue;
				}
				Vector3 min, max;
				c.Bounds(out min, out max);
				Vector3 p = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
				if (Vector3.Distance(p, position) <= radius)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		static bool Hit(Ray ray, Vector3 min, Vector3 max, out float t)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0)
			{
				return false;
			}
			t = near;
			return true;
		}
	}
}
