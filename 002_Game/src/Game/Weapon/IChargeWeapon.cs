using System;

namespace Game.Weapon
{
	/// <summary>
	/// A weapon that charges before it fires; the charge runs from minCharge up.
	/// </summary>
	public interface IChargeWeapon
	{
		/// <summary>
		/// Passes whether charging started or stopped, and the weapon.
		/// </summary>
		event Action<bool, IChargeWeapon> ChargeStateChangedEvent;

		bool isCharging { get; }

		float chargeValue { get; }

		float minCharge { get; }
	}
}
