/// <summary>
/// Two slot kinds: RegularWeapon as 0 and HeavyWeapon as 1.
/// </summary>
public enum SlotType
{
	 RegularWeapon,
	 HeavyWeapon
}
