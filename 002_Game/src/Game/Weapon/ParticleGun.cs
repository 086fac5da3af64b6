using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// A shooting weapon whose shot is a burst of projectiles. Each projectile flies at once to the
	/// aimed point (the target's aim point, else the end of the weapon's range): the first collider
	/// on its way within range takes the weapon's damage per particle.
	/// </summary>
	public class ParticleGun : UpdatableShootingWeapon
	{
		[SerializeField]
		private int _numProjectilesPerShot = 1;
		[SerializeField]
		protected LayerMask _collisionLayerMask = -1;

		public int numProjectilesPerShot
		{
			get { return _numProjectilesPerShot; }
		}

		protected override void MakeShot()
		{
			base.MakeShot();

			var targetController = Iface.FindIface<ITargetController>(actor);
			EmitParticles(targetController != null && targetController.Target != null
				? targetController.Target.AimPoint
				: lastShotPosition + lastShotDirection * maxRange);
		}

		/// <summary>
		/// The shot's projectiles, sent from the last shot's position toward the aimed point.
		/// </summary>
		protected virtual void EmitParticles(Vector3 targetPosition)
		{
			var hit = new RaycastHit();
			var direction = (targetPosition - lastShotPosition).normalized;
			if (!Physics.Raycast(lastShotPosition, direction, out hit, maxRange, _collisionLayerMask))
			{
				return;
			}

			for (int i = 0; i < numProjectilesPerShot; i++)
			{
				Hit(hit);
			}
		}

		/// <summary>
		/// Only a hit on something with a damage controller deals the weapon's damage.
		/// </summary>
		protected void Hit(RaycastHit hit)
		{
			if (hit.collider == null)
			{
				return;
			}

			var hitable = Iface.FindIface<IHitable>(hit.collider.gameObject);
			if (hitable == null || hitable.damageController == null)
			{
				return;
			}

			hitable.damageController.InflictServerDamage(new HitDamageInfo
			{
				damage = Damage,
				causer = this,
				serverShotTime = ServerShotTime(),
				point = hit.point,
				hitable = hitable
			});
		}
	}
}
