using System;

/// <summary>
/// The weapon families, one bit each, so a resist system's mask can name several
/// (WeaponTypeDamageResistSystemConfig.weaponTypeMask).
/// </summary>
[Flags]
public enum WeaponType
{
	None = 0,
	Gun = 1 << 0,
	Rocket = 1 << 1,
	Energy = 1 << 2,
	Howitzer = 1 << 3,
	Shocktrain = 1 << 4,
	CloseCombat = 1 << 5,
}
