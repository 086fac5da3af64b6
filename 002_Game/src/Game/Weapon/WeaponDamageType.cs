/*
 * Damage kinds as bit flags, each on its own bit so kinds can be combined; for example, Physical |
 * Energy is 1 + 4 = 5.
 */
using System;

namespace Game.Weapon
{
	[Flags]
	public enum WeaponDamageType
	{
		Physical = 1 << 0,
		Missiles = 1 << 1,
		Energy   = 1 << 2,
		Special  = 1 << 3,
		Heal	 = 1 << 4,
		HealSelf =	1 << 5
	}
}
