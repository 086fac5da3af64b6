/*
 * Declares the hit-point controller of a damageable object. It holds maximum HP, a heal limit, and
 * damage and heal scales, and applies server damage, heals or plain HP changes. It reports these
 * through events raised before and after HP changes, and on damage, heal, heal-limit change and
 * destruction.
 */
using System;

namespace Game.Damage
{
    public interface IDamageController
    {
        object owner { get; set; }

        float maxHP { get; set; }

        float HealLimit { get; set; }

        float hp { get; }

        float health { get; }

        float damageScale { get; set; }

        float HealScale { get; set; }

        bool isDestructed { get; }

        int damageProcessId { get; set; }

        bool IsShield { get; }

        event Action<IDamageController, DamageInfo> WillHPChangeEvent;

        event Action<IDamageController, DamageInfo> HPChangedEvent;

        event Action<IDamageController, DamageInfo> Damaged;

        event Action<IDamageController, DamageInfo> Healed;

        event Action<IDamageController, float> HealLimitChanged;

        event Action<IDamageController, DamageInfo> DestructedEvent;

        /// <summary>
        /// Each of these methods returns a DamageResult saying whether the change was ignored or
        /// whether it damaged, destroyed or healed the target.
        /// </summary>
        DamageResult InflictServerHpAffect(DamageInfo damageInfo);
        DamageResult InflictServerDamage(DamageInfo damageInfo);
        DamageResult InflictServerHeal(DamageInfo healInfo);

        DamageResult AffectHp(DamageInfo damageInfo);
        void Destruct(DamageInfo damageInfo);
    }
}
