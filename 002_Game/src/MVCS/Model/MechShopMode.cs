/*
 * Depot or Shop mode for the mech screen; values are fixed at 0 to 2, so the default is Depot.
 */
using UnityEngine;

namespace MVCS.Model
{
    public enum MechShopMode
    {
        [Tooltip("Repairable")]
        Depot = 0,
        [Tooltip("Shop.Buy")]
        Shop = 1,
        [Hide]
        Undefined = 2
    }
}
