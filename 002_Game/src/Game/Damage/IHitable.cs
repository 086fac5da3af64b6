/*
 * Declares what a hittable object exposes: its hit type, its owner, and its damage and DOT
 * controllers. It also declares the damage result values and the hit surface kinds.
 */
using UnityEngine;

namespace Game.Damage
{
    public interface IHitable
    {
        HitType          hitType          { get; }
        object           owner            { get; }
        IDamageController damageController { get; set; }
        IDOTController    dotController    { get; set; }
    }

    /// <summary>
    /// Ignored is zero, so it is the default value of any unset DamageResult.
    /// </summary>
    public enum DamageResult
    {
        Ignored = 0,
        Damaged = 1,
        Destructed = 2,
        Healed = 3
    }

    public enum HitType
    {
        General = 0,
        Flesh = 1,
        Stone = 2,
        Metal = 3,
        Custom0 = 4,
        Custom1 = 5,
        Custom2 = 6,
        Custom3 = 7,
        Custom4 = 8,
        Custom5 = 9,
        Custom6 = 10,
        Custom7 = 11,
    }
}
