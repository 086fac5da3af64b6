using System;

/// <summary>
/// Slot and item flags. An item fits a slot when the shared bits hold one of each group: suit
/// (the slot kind), protection and weapon.
/// </summary>
[Flags]
public enum EquipmentFlags
{
	None = 0,
	SlotRegular = 1 << 0,
	SlotMid = 1 << 1,
	SlotHeavy = 1 << 2,
	SlotAbility = 1 << 3,
	/// <summary>
	/// Bits 0-7: the slot kinds.
	/// </summary>
	AllSuit = 0xFF,
	/// <summary>
	/// Bits 8-15: the protection kinds.
	/// </summary>
	AllProtection = 0xFF00,
	/// <summary>
	/// Bits 16-23: the weapon kinds.
	/// </summary>
	AllWeapon = 0xFF0000
}
