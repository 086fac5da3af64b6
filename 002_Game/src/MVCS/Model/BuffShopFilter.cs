/*
 * Filter choices for the buff shop: three weapon ranges, All, Active and Stored, each tagged with
 * a Tooltip string.
 */
using UnityEngine;

namespace MVCS.Model
{
    public enum BuffShopFilter
    {  
        [Tooltip("Weaponry.Short")]
        Short,
        [Tooltip("Weaponry.Normal")]
        Normal,
        [Tooltip("Weaponry.Long")]
        Long,

        [Tooltip("Weaponry.All")]
        All,

        [Tooltip("Weaponry.Active")]
        Active,

        [Tooltip("Stored")]
        Stored,     
    }
}
