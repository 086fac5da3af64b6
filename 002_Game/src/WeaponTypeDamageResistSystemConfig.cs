/*
 * Asset for weapon-type resistance: adds a type bit mask and builds the matching system.
 */
using Game.Utils;
using Game.Resource;

public class WeaponTypeDamageResistSystemConfig : DamageResistSystemConfig
{
	[BitMask(typeof(WeaponType))]
    public int weaponTypeMask = 0;


    public override IResource Make()
	{
		return new WeaponTypeDamageResistSystem(this);
    }
}
