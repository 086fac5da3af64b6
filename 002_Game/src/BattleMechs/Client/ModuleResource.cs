using BattleMechs.Client.Message;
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
	}
}
