/*
 * Binds the generic loadable resource provider asset to equipment resources.
 */
using UnityEngine;
using Game.Resource;

namespace Game.Equipment
{
	public class LoadableEquipmentProviderAsset : LoadableResourceProviderAsset<IEquipment>
	{
	}
}
