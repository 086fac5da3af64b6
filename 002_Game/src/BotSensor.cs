using UnityEngine;

/// <summary>
/// A bot's look toward a point: whether a collider of the mask lies on the way, and the level
/// direction to it.
/// </summary>
public static class BotSensor
{
	public struct SensorDirectionResult
	{
		public bool isCollisionFound;

		/// <summary>
		/// Level, unit direction from the bot to the collision; zero when none was found or it is
		/// right above or below.
		/// </summary>
		public Vector3 direction;
	}

	/// <summary>
	/// Casts from the bot's position toward the target's, as far as the target.
	/// </summary>
	public static SensorDirectionResult GetDirectionToCollisionTarget(Vector3 from, Vector3 to, int traceMask)
	{
		var result = new SensorDirectionResult();
		var toTarget = to - from;
		RaycastHit hit;
		if (toTarget.sqrMagnitude > 0f && Physics.Raycast(from, toTarget, out hit, toTarget.magnitude, traceMask))
		{
			result.isCollisionFound = true;
			var direction = hit.point - from;
			direction.y = 0f;
			result.direction = direction.sqrMagnitude > 0f ? direction.normalized : Vector3.zero;
		}
		return result;
	}
}
