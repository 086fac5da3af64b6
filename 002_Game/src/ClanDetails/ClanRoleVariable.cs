/*
 * Asset type, creatable from the editor menu, that stores a persistent ClanRole enum value.
 */
using Game;
using UnityEngine;

namespace ClanDetails
{
    [CreateAssetMenu(menuName = "Variables/Clans/Clan Role", fileName = "Clan Role")]
    public class ClanRoleVariable : PersistentEnumVariable<global::ClanRole>
    {
    }
}
