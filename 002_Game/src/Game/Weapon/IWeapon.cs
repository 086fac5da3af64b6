using Game.Actor;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// What damage code asks of a weapon found as a damage causer or an equipment component.
	/// </summary>
	public interface IWeapon
	{
		IActor actor { get; }

		float Damage { get; }

		WeaponDamageType WeaponDamageType { get; }

		/// <summary>
		/// The weapon's WeaponType bits, matched against a resist system's mask.
		/// </summary>
		int weaponType { get; }

		/// <summary>
		/// Layers whose colliders this weapon damages.
		/// </summary>
		LayerMask damageLayerMask { get; set; }
	}
}
