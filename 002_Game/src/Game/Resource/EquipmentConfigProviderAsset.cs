using Game.Equipment;

namespace Game.Resource
{
	/// <summary>
	/// The equipment configurators by equipment type id (ResourcesInit's equipment config
	/// provider): what EquipmentFullInfo and the equipment factory read an item's prefab from.
	/// </summary>
	public class EquipmentConfigProviderAsset : LoadableResourceProviderAsset<EquipmentConfigurator>
	{
	}
}
