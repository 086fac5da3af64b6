using UnityEngine;

namespace Game.Damage
{
	/// <summary>
	/// Damage from a hit: where it came from, what it hit and where.
	/// </summary>
	public class HitDamageInfo : DamageInfo
	{
		/// <summary>
		/// Where the damage came from, e.g. the attacking actor's position.
		/// </summary>
		public Vector3 point { get; set; }

		public IHitable hitable { get; set; }

		public Vector3 HitPoint { get; set; }

		/// <summary>
		/// Squared distance between shooter and target.
		/// </summary>
		public float DistanceSqr { get; set; }
	}
}
