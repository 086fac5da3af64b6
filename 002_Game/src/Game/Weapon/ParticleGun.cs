using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// A shooting weapon whose shot is a burst of projectiles.
	/// </summary>
	public class ParticleGun : UpdatableShootingWeapon
	{
		[SerializeField]
		private int _numProjectilesPerShot = 1;

		public int numProjectilesPerShot
		{
			get { return _numProjectilesPerShot; }
		}
	}
}
