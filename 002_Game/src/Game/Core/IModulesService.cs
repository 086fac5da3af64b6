using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;

namespace Game.Core
{
	/// <summary>
	/// The player's mech modules and their prototypes, as the menu reads them (see ModulesService).
	/// </summary>
	public interface IModulesService
	{
		/// <summary>True when the server's custom params switch the modules feature on.</summary>
		bool IsEnabled { get; }

		/// <summary>Fetches one owned module from the server and stores it in the player data.</summary>
		void Get(string moduleId, Action<ModuleFullInfo> onSuccess, ErrorCallback onFail = null);

		ModuleFullInfo GetModuleInfoById(string id);

		PlayerModuleMessage GetModuleById(string id);

		ModuleProtoMessage GetProto(string typeId, int level = 1, int rank = 1);

		/// <summary>The top level prototype of a module type at this rank, or null.</summary>
		ModuleFullInfo GetTopModule(string id, int rank);

		List<IUpgradableItem> GetShopModules(string mechTypeId, string moduleSlotType);

		List<IUpgradableItem> GetPlayerModules(MechFullInfo mech, int slotNumber);
	}
}
