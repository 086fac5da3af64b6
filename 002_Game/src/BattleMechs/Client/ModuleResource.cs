using System;
using BattleMechs.Client.Message;
using Game.Core;
using RestClient;
using RSG;

namespace BattleMechs.Client
{
	/// <summary>
	/// Client for the "module" endpoints: the player's mech modules, read, bought and put on or
	/// taken off a mech's slot.
	/// </summary>
	public class ModuleResource : PromiseResource, IModuleResource
	{
		public ModuleResource() : base("module") {}

		/// <summary>
		/// One of the player's modules as the server has it now ("module/info/{id}").
		/// </summary>
		public IPromise<PlayerModuleMessage> Get(string moduleId)
		{
			return DoGet<PlayerModuleMessage>("info", moduleId);
		}

		/// <summary>
		/// The module prototypes and the player's modules ("module/all").
		/// </summary>
		public IPromise<ModulesInfoMessage> GetAll()
		{
			return DoGet<ModulesInfoMessage>("all");
		}

		public IPromise<PlayerModuleMessage> Add(AddAndEquipMessage message)
		{
			return DoPost<PlayerModuleMessage>("add", message);
		}

		public IPromise<MechMessage> Equip(EquipEquipmentMessage message)
		{
			return DoPost<MechMessage>("equip", message);
		}

		public IPromise<MechMessage> UnEquip(BeanWithId message)
		{
			return DoPost<MechMessage>("unequip", message);
		}

		/// <summary>
		/// Starts the module's paid upgrade ("module/upgrade").
		/// </summary>
		public Holder Upgrade(string moduleId, Action<UpgradeResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("upgrade", new BeanWithId { id = moduleId }, onSuccess, onError);
		}

		/// <summary>
		/// Ends the module's running upgrade at once for hard currency ("module/skipupgrade").
		/// </summary>
		public Holder SkipUpgrade(string moduleId, Action<UpgradeEndResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("skipupgrade", new BeanWithId { id = moduleId }, onSuccess, onError);
		}

		/// <summary>
		/// Upgrades the module at once for its fast-upgrade price ("module/fastupgrade").
		/// </summary>
		public Holder FastUpgrade(string moduleId, Action<UpgradeEndResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("fastupgrade", new BeanWithId { id = moduleId }, onSuccess, onError);
		}

		/// <summary>
		/// Takes a rewarded video watched at the place off the module's running upgrade
		/// ("module/upgradebyvideo/{place}"); the answer is the upgrade with the time left.
		/// </summary>
		public Holder UpgradeByVideo(string itemId, VideoAdInGame placement, Action<UpgradeResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("upgradebyvideo/" + placement, new BeanWithId { id = itemId }, onSuccess, onError);
		}
	}
}
