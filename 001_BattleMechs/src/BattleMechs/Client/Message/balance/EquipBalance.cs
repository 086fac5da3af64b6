/*
 * Balance entry for one piece of equipment, read from XML or from MessagePack, where the keys are
 * the member names. Most numeric stats are nullable, so an absent stat stays null and can be told
 * apart from 0. The non-nullable ones read as 0 when missing.
 */
using System;
using MessagePack;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.balance
{
    [XmlType("equipBalance")]
    [MessagePackObject(true)]
    public class EquipBalance
    {
        [XmlElement("name")]
        public string Name;
        [XmlElement("description")]
        public string Description;
        [XmlElement("typeId")]
        public string TypeId;
        [XmlElement("level")]
        public int Level;
        [XmlElement("displayLevel")]
        public int DisplayLevel;
        [XmlElement("rank")]
        public int Rank;
        [XmlElement("aoe")]
        public double? Aoe;

        [XmlElement("damagePerParticle")] 
        public int? DamagePerParticle;
        [XmlElement("particlesPerShot")] 
        public int? ParticlesPerShot;

        [XmlElement("shotInterval")] 
        public double? ShotInterval;
        [XmlElement("ammo")] 
        public int? Ammo;

        [XmlElement("ammoConsumption")] 
        public int? AmmoConsumption;
        [XmlElement("reloadInterval")] 
        public double? ReloadInterval;
        [XmlElement("reloadAmmo")] 
        public int? ReloadAmmo;

        [XmlElement("minRange")] 
        public int? MinRange;
        [XmlElement("maxRange")] 
        public int? MaxRange;
        [XmlElement("dispersionHor")]
        public double? DispersionHor;
        [XmlElement("dispersionVert")]
        public double? DispersionVert;

        [XmlElement("acceleration")] 
        public double? Acceleration;
        [XmlElement("accelerationDelay")]
        public double? AccelerationDelay;
        [XmlElement("accelerationDisableDelay")]
        public double? AccelerationDisableDelay;

        [XmlElement("shieldHp")] 
        public int? ShieldHp;
        [XmlElement("shieldRegen")] 
        public int? ShieldRegen;
        [XmlElement("shieldActivation")] 
        public int? ShieldActivation;

        /// <summary>
        /// Integer bit set whose bits are not interpreted anywhere in this class.
        /// </summary>
        [XmlElement("flagBitmask")] 
        public int FlagBitmask;

        /// <summary>
        /// Obsolete only makes the compiler warn where code uses this field. BurstCount and
        /// BurstPeriod below are separate nullable fields with their own elements.
        /// </summary>
        [Obsolete] 
        [XmlElement("burstLength")] 
        public int BurstLength;
        
        [Obsolete] 
        [XmlElement("burstInterval")]
        public double BurstInterval;
        [XmlElement("burstCount")]
        public int? BurstCount;
        [XmlElement("burstPeriod")]
        public double? BurstPeriod;

        [XmlElement("reloadUI")] 
        public string ReloadUI;
        [XmlElement("damageUI")]
        public string DamageUI;

        [XmlElement("upgradeType")] 
        public string UpgradeType;

        /// <summary>
        /// ImpactType and EffectKind are raw integers, and this class gives no mapping from them to
        /// names.
        /// </summary>
        [XmlElement("impactType")] 
        public int ImpactType;

        [XmlElement("healLimitFactor")] 
        public double HealLimitFactor;

        /// <summary>
        /// Nullable bool keeps an absent flag distinct from false.
        /// </summary>
        [XmlElement("reloadLockShooting")] 
        public bool? ReloadLockShooting;

        [XmlElement("maxCharges")] 
        public int? MaxCharges;
        [XmlElement("chargeRate")] 
        public double? ChargeRate;

        [XmlElement("effectKind")] 
        public int EffectKind;
        
        /// <summary>
        /// Nested effect stats. The obsolete effectChance, effectDuration and effectValue fields
        /// below reuse the same element names one level up, directly under equipBalance.
        /// </summary>
        [XmlElement("effectStats")]
        public EffectStatsMessage EffectStats;
        [Obsolete]
        [XmlElement("effectChance")]
        public double EffectChance;
        [Obsolete]
        [XmlElement("effectDuration")]
        public double EffectDuration;
        [Obsolete]
        [XmlElement("effectValue")]
        public double EffectValue;
        [XmlElement("hitEffectiveness")]
        public double HitEffectiveness;

        [XmlElement("autoReloadAmmoThreshold")] 
        public double? AutoReloadAmmoThreshold;
        
        [XmlElement("minCharge")] 
        public int? MinCharge;
    }
}
