using BattleMechs.Client.Message;
using Game.Common;
using Game.Core.Balance;
using Game.Equipment;

namespace Game.Resource
{
	/// <summary>
	/// Ids of items as resources ("type#level#rank", see ServerBalanceService.ConstructComplexId) and
	/// equipment made from them at once.
	/// </summary>
	public static class ResourceUtils
	{
		/// <summary>
		/// The resource id of a type at a level and rank; empty for an empty type.
		/// </summary>
		public static string FullClassId(this string typeId, int level, int rank)
		{
			return string.IsNullOrEmpty(typeId) ? string.Empty : ServerBalanceService.ConstructComplexId(typeId, level, rank);
		}

		/// <summary>
		/// The resource id of the item in a slot; empty for none.
		/// </summary>
		public static string GetItemType(IdWithType itemInfo)
		{
			return itemInfo == null ? string.Empty : itemInfo.typeId.FullClassId(itemInfo.level, itemInfo.rank);
		}

		/// <summary>
		/// A type with a configurator is built from its prefab and takes the balance of the id's level
		/// and rank; any other comes from the equipment provider by the whole id.
		/// </summary>
		public static IEquipment MakeEquipment(string complexId)
		{
			string typeId;
			int level;
			int rank;
			ServerBalanceService.ParseComplexId(complexId, out typeId, out level, out rank);
			var config = ResourceProvider<EquipmentConfigurator>.instance.Make(typeId);
			if (config == null)
			{
				return ResourceProvider<IEquipment>.instance.Make(complexId);
			}
			config.UpdateId(complexId);
			return config.Make().FindIface<IEquipment>();
		}
	}
}
