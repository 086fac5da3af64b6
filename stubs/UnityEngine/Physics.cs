// Stands in for Unity's physics: bodies and colliders keep their values; there is no simulation: rays test colliders' bounds, the step's trigger messages come from bounds overlapping, overlap queries find nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		/// <summary>An impulse or velocity change acts at once; a force or acceleration acts over one fixed step.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			switch (mode)
			{
				case ForceMode.Impulse:
					velocity += force / mass;
					break;
				case ForceMode.VelocityChange:
					velocity += force;
					break;
				case ForceMode.Acceleration:
					velocity += force * Time.fixedDeltaTime;
					break;
				default:
					velocity += force * Time.fixedDeltaTime / mass;
					break;
			}
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The ray's nearest hit on the live, enabled, solid colliders of the layers in the mask, each taken
		/// as its axis-aligned bounds (box: center and size; sphere: its enclosing box) at its object's
		/// position; no rotation, scale or other physics. A collider the ray starts in is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			var found = false;
			foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!collider.enabled || collider.isTrigger || (layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				Vector3 center, extents;
				if (!TryGetBounds(collider, out center, out extents))
					continue;
				float distance;
				if (IntersectBox(ray, center - extents, center + extents, out distance) && distance <= maxDistance
					&& (!found || distance < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { collider = collider, distance = distance, point = ray.origin + ray.direction * distance, normal = -ray.direction };
				}
			}
			return found;
		}

		/// <summary>A box's or sphere's axis-aligned bounds at its object's position (no rotation or scale); false for other colliders.</summary>
		private static bool TryGetBounds(Collider collider, out Vector3 center, out Vector3 extents)
		{
			var box = collider as BoxCollider;
			var sphere = collider as SphereCollider;
			if (box != null)
			{
				center = box.center;
				extents = box.size * 0.5f;
			}
			else if (sphere != null)
			{
				center = sphere.center;
				extents = Vector3.one * sphere.radius;
			}
			else
			{
				center = extents = Vector3.zero;
				return false;
			}
			center += collider.transform.position;
			return true;
		}

		private static readonly HashSet<KeyValuePair<Collider, Collider>> Touching = new HashSet<KeyValuePair<Collider, Collider>>();

		/// <summary>
		/// The physics step's trigger messages: a live, enabled trigger collider and another collider of another object,
		/// one of the two on a rigidbody's object, whose bounds come to overlap both get OnTriggerEnter (each told of the
		/// other); once apart, OnTriggerExit. A pair with a side destroyed or switched off is dropped without a message.
		/// </summary>
		internal static void Step()
		{
			var colliders = new List<Collider>();
			foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (collider.enabled)
					colliders.Add(collider);
			}
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (var trigger in colliders)
			{
				Vector3 center, extents;
				if (!trigger.isTrigger || !TryGetBounds(trigger, out center, out extents))
					continue;
				var triggerHasBody = trigger.GetComponentInParent<Rigidbody>() != null;
				foreach (var other in colliders)
				{
					Vector3 otherCenter, otherExtents;
					if (other.gameObject == trigger.gameObject || (other.isTrigger && other.GetInstanceID() < trigger.GetInstanceID())
						|| (!triggerHasBody && other.GetComponentInParent<Rigidbody>() == null)
						|| !TryGetBounds(other, out otherCenter, out otherExtents))
						continue;
					var gap = center - otherCenter;
					var reach = extents + otherExtents;
					if (Mathf.Abs(gap.x) <= reach.x && Mathf.Abs(gap.y) <= reach.y && Mathf.Abs(gap.z) <= reach.z)
						now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
				}
			}
			foreach (var pair in now)
			{
				if (!Touching.Contains(pair))
					SendTrigger("OnTriggerEnter", pair);
			}
			foreach (var pair in new List<KeyValuePair<Collider, Collider>>(Touching))
			{
				if (!now.Contains(pair) && pair.Key && pair.Value && colliders.Contains(pair.Key) && colliders.Contains(pair.Value))
					SendTrigger("OnTriggerExit", pair);
			}
			Touching.Clear();
			Touching.UnionWith(now);
		}

		private static void SendTrigger(string message, KeyValuePair<Collider, Collider> pair)
		{
			pair.Key.gameObject.SendMessage(message, pair.Value);
			if (pair.Key && pair.Value)
				pair.Value.gameObject.SendMessage(message, pair.Key);
		}

		/// <summary>The slab test: the distance along the ray where it enters the box; a ray starting inside misses it, as in Unity.</summary>
		private static bool IntersectBox(Ray ray, Vector3 min, Vector3 max, out float distance)
		{
			float near = 0f, far = float.MaxValue;
			for (var axis = 0; axis < 3; axis++)
			{
				float origin = Axis(ray.origin, axis), direction = Axis(ray.direction, axis);
				if (Mathf.Abs(direction) < 1e-6f)
				{
					if (origin < Axis(min, axis) || origin > Axis(max, axis))
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (Axis(min, axis) - origin) / direction, t2 = (Axis(max, axis) - origin) / direction;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = near;
			return near > 0f && near <= far;
		}

		private static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return new Collider[0];
		}
	}
}
