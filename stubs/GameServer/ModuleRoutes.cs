// Stands in for the game server's module shop: the player's modules bought from the garage's prototypes.
using System;
using BattleMechs.Client.Message;

namespace GameServer
{
	internal sealed partial class Routes
	{
		private void AddModuleRoutes()
		{
			_handlers["module/add"] = (p, read) => AddModule((AddAndEquipMessage)read(typeof(AddAndEquipMessage)));
			_handlers["module/equip"] = (p, read) => EquipModule((EquipEquipmentMessage)read(typeof(EquipEquipmentMessage)));
			_handlers["module/all"] = (p, read) => new ModulesInfoMessage { Modules = Data.Player.Modules ?? new Collection<PlayerModuleMessage>() };
		}

		/// <summary>
		/// Puts the player's module on the mech's slot, taking off the one there; the answer is the mech.
		/// </summary>
		private object EquipModule(EquipEquipmentMessage message)
		{
			var modules = Data.Player.Modules ?? new Collection<PlayerModuleMessage>();
			var module = modules.Find(m => m.id == message.equipmentId);
			if (module == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No module " + message.equipmentId };
			var mech = FindMech(message.mechId);
			if (mech == null)
				return new ErrorMessage(ResponseError.MECH_NOT_FOUND) { error = "No mech " + message.mechId };
			foreach (var other in modules.FindAll(m => m.mechId == mech.id && m.slotNumber == message.slotNumber))
			{
				other.mechId = null;
				other.slotNumber = -1;
			}
			module.mechId = mech.id;
			module.slotNumber = message.slotNumber;
			return mech;
		}

		/// <summary>
		/// Buys a module of the prototype (level 1, rank 1) for its soft price into the player's
		/// modules, on the mech's slot when one is named.
		/// </summary>
		private object AddModule(AddAndEquipMessage message)
		{
			var protos = Data.Garage.types.moduleProtos;
			var proto = protos == null ? null : protos.Find(m => m.id == message.id && m.level == 1 && m.rank == 1);
			if (proto == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No module " + message.id };
			if (Data.Player.softMoney < proto.softPrice)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Not enough soft money" };
			Data.Player.softMoney -= proto.softPrice;
			var module = new PlayerModuleMessage
			{
				id = "module-" + Guid.NewGuid().ToString("N").Substring(0, 8),
				itemId = proto.id,
				level = 1,
				rank = 1,
				displayLevel = 1,
				mechId = string.IsNullOrEmpty(message.mechId) ? null : message.mechId,
				slotNumber = string.IsNullOrEmpty(message.mechId) ? -1 : message.slotNumber
			};
			if (Data.Player.Modules == null)
				Data.Player.Modules = new Collection<PlayerModuleMessage>();
			Data.Player.Modules.Add(module);
			return module;
		}
	}
}
