/*
 * Applies the base flat reduction only to damage from a weapon whose type bits overlap the mask.
 * For example, mask 0b0110 with type 0b0010 is reduced, while a mask of 0 never matches.
 */
using Game.Damage;
using Game.Utils;
using Game.Weapon;

public class WeaponTypeDamageResistSystem : DamageResistSystem
{
    private int	_weaponTypeMask;

    public WeaponTypeDamageResistSystem(WeaponTypeDamageResistSystemConfig config) : base(config)
    {
        _weaponTypeMask = config.weaponTypeMask;
    }

    protected override void WillDamaged(IDamageController damageController, DamageInfo damageInfo)
    {
        IWeapon causer = damageInfo.causer as IWeapon;
        if (causer != null && ((causer.weaponType & _weaponTypeMask) != 0))
        {
            base.WillDamaged(damageController, damageInfo);
        }
    }
}
