/*
 * Serializable weapon and mech descriptions that yield a prefab name: a non-empty FullName is
 * returned as is, otherwise Name, suffixed with _Level when Level is positive (Name "gun" with
 * Level 2 gives "gun_2").
 */
using System;
using UnityEngine;

[Serializable]
public class Description
{
    [SerializeField] public string Name;
    [SerializeField] public int Level;
    
    // For client prefab name (weapon_tracker_2 etc)
    [SerializeField]public string FullName;

    public string ConstructFullName()
    {
        if (!string.IsNullOrEmpty(FullName))
        {
            return FullName;
        }

        if (Level <= 0)
        {
            return string.Format("{0}", Name);
        }
        return string.Format("{0}_{1}", Name, Level);
    }
}

[Serializable]
public class WeaponDescription : Description
{
}

[Serializable]
public class MechDescription : Description
{
}
