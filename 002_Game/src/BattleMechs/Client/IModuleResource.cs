/*
 * Promise-based module access: Get and Add resolve to a player module message, GetAll to all
 * modules, and Equip and UnEquip to a MechMessage.
 */
using BattleMechs.Client.Message;
using RSG;

namespace BattleMechs.Client
{
	public interface IModuleResource
	{
		IPromise<PlayerModuleMessage> Get(string moduleId);
		IPromise<ModulesInfoMessage> GetAll();

		IPromise<PlayerModuleMessage> Add(AddAndEquipMessage message);
		IPromise<MechMessage> Equip(EquipEquipmentMessage message);
		IPromise<MechMessage> UnEquip(BeanWithId message);
	}
}
