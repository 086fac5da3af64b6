using System;

namespace Game.Weapon
{
	/// <summary>
	/// An actor part that holds energy shield systems, one per shield tag.
	/// </summary>
	public interface IEnergyShieldOwner
	{
		/// <summary>
		/// The system with this tag, or null while none has been added.
		/// </summary>
		EnergyShieldSystem GetShieldSystem(string shieldTag);

		event Action<EnergyShieldSystem> ShieldSystemAdded;
	}
}
