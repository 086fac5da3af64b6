/*
 * Creatable asset that supplies IHangarMech resources through the generic loadable provider.
 */
using UnityEngine;
using Game.Resource;
using Game.Actor;

[CreateAssetMenu( fileName = "HangarMechProviderAsset", menuName = "Mech/HangarMechProviderAsset" )]
public class HangarMechProviderAsset : LoadableResourceProviderAsset<IHangarMech>
{
}
