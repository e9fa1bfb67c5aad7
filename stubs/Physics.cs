// A stand-in for Unity's engine: box overlaps and rays in the x-y plane, where the game lies.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Ray {
		internal readonly Vector3 origin;
		internal readonly Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// Hits the nearest box that the ray enters, skipping boxes that hold its origin; the ray has
		/// no end.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (Collider box in Host.live.SelectMany(g => g.components.OfType<Collider>())) {
				Vector3 centre = box.transform.position;
				Vector3 half = HalfSize(box);
				Vector3 o = ray.origin;
				Vector3 d = ray.direction;
				if (Math.Abs(o.x - centre.x) < half.x && Math.Abs(o.y - centre.y) < half.y) {
					continue;
				}
				if (!Slab(o.x, d.x, centre.x, half.x, out float nearX, out float farX) || !Slab(o.y, d.y, centre.y, half.y, out float nearY, out float farY)) {
					continue;
				}
				float enter = Math.Max(nearX, nearY);
				if (enter >= 0 && enter <= Math.Min(farX, farY) && enter < nearest) {
					nearest = enter;
					hitInfo.point = o + d * enter;
					hitInfo.normal = nearX > nearY ? new Vector3(-Math.Sign(d.x), 0, 0) : new Vector3(0, -Math.Sign(d.y), 0);
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>The span of ray lengths inside a box along one axis.</summary>
		static bool Slab(float origin, float direction, float centre, float half, out float near, out float far) {
			if (direction == 0) {
				near = float.NegativeInfinity;
				far = float.PositiveInfinity;
				return Math.Abs(origin - centre) < half;
			}
			float a = (centre - half - origin) / direction;
			float b = (centre + half - origin) / direction;
			near = Math.Min(a, b);
			far = Math.Max(a, b);
			return true;
		}

		/// <summary>Half the box in x and y, turned with its object by right angles.</summary>
		static Vector3 HalfSize(Collider box) {
			Vector3 half = box.transform.rotation * (box.size * 0.5f);
			return new Vector3(Math.Abs(half.x), Math.Abs(half.y), 0);
		}

		internal static bool Overlap(Collider a, Collider b) {
			Vector3 gap = a.transform.position - b.transform.position;
			Vector3 reach = HalfSize(a) + HalfSize(b);
			return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y;
		}
	}
}
