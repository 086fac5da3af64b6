using UnityEngine;

/// <summary>
/// A mech's critical damage: the controller through which a crit event (ICritEvent.DoCrit) is
/// applied to it.
/// </summary>
public class CritDamageController : MonoBehaviour
{
}
