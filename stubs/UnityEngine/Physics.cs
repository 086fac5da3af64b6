// Stands in for Unity's physics: bodies and colliders keep their values; there is no simulation, so rays and overlaps find nothing.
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
		/// <summary>No colliders are simulated, so a ray hits nothing.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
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
