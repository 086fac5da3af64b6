using BattleMechs.Client.Message.balance;
using Game.Actor;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// Base of the weapon behaviours: a part of its actor with a damage per hit, a damage type and
	/// the layers it damages; the server balance overrides the inspector values.
	/// </summary>
	public abstract class Weapon : BehaviourActorComponent, IWeapon
	{
		[SerializeField]
		private float _damage;

		[SerializeField]
		private WeaponDamageType _weaponDamageType = WeaponDamageType.Physical;

		[SerializeField]
		private LayerMask _damageLayerMask;

		[SerializeField]
		private global::WeaponType _weaponType;

		public float Damage
		{
			get { return _damage; }
			set { _damage = value; }
		}

		public WeaponDamageType WeaponDamageType
		{
			get { return _weaponDamageType; }
		}

		public int weaponType
		{
			get { return (int)_weaponType; }
		}

		public LayerMask damageLayerMask
		{
			get { return _damageLayerMask; }
			set { _damageLayerMask = value; }
		}

		/// <summary>
		/// A null balance or a missing field keeps the inspector value.
		/// </summary>
		public virtual void ApplyBalance(EquipBalance balance)
		{
			if (balance != null)
			{
				_damage = balance.DamagePerParticle ?? _damage;
			}
		}
	}
}
