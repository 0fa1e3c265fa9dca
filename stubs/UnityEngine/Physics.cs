// Stand-in for Unity's physics: box colliders, rigidbodies that fall under gravity and come to
// rest on the top of the collider below them, frozen axes, and Linecast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return World(-0.5f); } }
		internal Vector3 Max { get { return World(0.5f); } }

		Vector3 World(float side)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 half = Vector3.Scale(size, scale) * side;
			half = new Vector3(Math.Abs(half.x) * Math.Sign(side), Math.Abs(half.y) * Math.Sign(side), Math.Abs(half.z) * Math.Sign(side));
			return transform.position + Vector3.Scale(center, scale) + half;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		public const float Gravity = 9.81f;

		static IEnumerable<BoxCollider> Colliders()
		{
			return Engine.Objects.SelectMany(o => o.components.OfType<BoxCollider>());
		}

		/// <summary>The nearest collider that the segment enters; one that holds the start is not hit.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			Vector3 d = end - start;
			foreach (var c in Colliders())
			{
				Vector3 min = c.Min, max = c.Max;
				float enter = float.MinValue, exit = float.MaxValue;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float s = Get(start, axis), dir = Get(d, axis), lo = Get(min, axis), hi = Get(max, axis);
					if (dir == 0) { miss = s < lo || s > hi; continue; }
					float t1 = (lo - s) / dir, t2 = (hi - s) / dir;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (miss || enter <= 0 || enter > 1 || enter > exit || enter >= best) continue;
				best = enter;
				hitInfo.transform = HitTransform(c);
			}
			return best != float.MaxValue;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		static Transform HitTransform(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) return t;
			return c.transform;
		}

		/// <summary>
		/// One fixed step: each free body, lowest first, falls and stops on the top of the collider
		/// below it. A body that overlaps one below it, or one settled before it at the same height,
		/// is pushed up onto it, as the solver separates them.
		/// </summary>
		internal static void Simulate(float dt)
		{
			var colliders = Colliders().ToList();
			var bodies = colliders.Where(c => c.GetComponent<Rigidbody>() is Rigidbody r && !r.isKinematic)
				.OrderBy(c => c.Min.y).ToList();
			var settled = new HashSet<BoxCollider>();
			foreach (var body in bodies)
			{
				settled.Add(body);
				Rigidbody r = body.GetComponent<Rigidbody>();
				Vector3 v = r.velocity;
				v.y -= Gravity * dt;
				if ((r.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((r.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((r.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				Vector3 move = v * dt;
				if (v.y < 0)
				{
					Vector3 min = body.Min, max = body.Max;
					float support = float.MinValue;
					foreach (var other in colliders)
					{
						if (other == body || other.transform == body.transform) continue;
						Vector3 omin = other.Min, omax = other.Max;
						if (omin.x >= max.x - 1e-4f || omax.x <= min.x + 1e-4f || omin.z >= max.z || omax.z <= min.z) continue;
						bool below = omax.y <= min.y + 1e-3f || omin.y < min.y - 1e-4f || (omin.y <= min.y + 1e-4f && settled.Contains(other));
						if (below && omax.y > support) support = omax.y;
					}
					if (min.y + move.y <= support)
					{
						move.y = support - min.y;
						v.y = 0;
					}
				}
				r.transform.position = r.transform.position + move;
				r.velocity = v;
			}
		}
	}
}
