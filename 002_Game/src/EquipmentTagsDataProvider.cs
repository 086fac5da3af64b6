/*
 * A ScriptableObject asset holding one tag record per equipment id. The records carry weapon and
 * damage types, resistances and weaknesses, behaviour flags, and options for showing effect
 * chance, duration and value. Views look up a record by equipment id to decide which stats and
 * tags to display.
 */
using System;
using System.Collections.Generic;
using Game.Weapon;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/EquipmentFullDataCollection")]
public class EquipmentTagsDataProvider : ScriptableObject
{
    [Serializable]
    public class EquipmentTagsData
    {
        public string EquipmentId;
        public bool IsAimingLock;
        public bool IsReloadAndCharge;
        public bool IsShocktrain;
        public bool IsCloseCombat;
        public bool IsShield;
        public bool IsReloadLockShooting;
        public bool IsAcceleratedFireRate;
        public bool IsHowitzer;
        public bool IsHoming;
        public bool IsAoe;
        public bool IsBurst;
        public bool IsAutomatic;
        public bool IsRoot;
        public bool ShowEffectChance;
        public bool ShowEffectDuration;
        public bool ShowEffectValue;
        public string EffectUnitsLocale;
        public List<WeaponDamageType> ResistTo;
        public List<WeaponDamageType> ProneTo;
        public WeaponDamageType DamageType;
        public WeaponType WeaponType;
    }

    /// <summary>
    /// Filled in the inspector; several records may share an EquipmentId.
    /// </summary>
    public List<EquipmentTagsData> _equipmentFullData = new List<EquipmentTagsData>();

    public EquipmentTagsData GetData(string equipmentName)
    {
        // Returns the first record whose EquipmentId equals the name exactly, or null when none
        // matches. With duplicate ids, any later record is never returned.
        return _equipmentFullData.Find(x => x.EquipmentId == equipmentName);
    }
}
