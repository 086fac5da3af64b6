using UnityEngine;

namespace Game.Utils
{
	/// <summary>
	/// Rotation helpers for UI elements turned in their own plane.
	/// </summary>
	public static class Math
	{
		/// <summary>
		/// A rotation of angle degrees around the Z axis.
		/// </summary>
		public static Quaternion RotationAroundZ(float angle)
		{
			return Quaternion.AngleAxis(angle, Vector3.forward);
		}
	}
}
