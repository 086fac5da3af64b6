// Stands in for the game server's hangar slots: a mech of the player's put into a preset's hangar slot.
using BattleMechs.Client.Message;

namespace GameServer
{
	internal sealed partial class Routes
	{
		private void AddEquip2Routes()
		{
			_handlers["mech/equip"] = (p, read) => EquipMech((IdWithSlotMessage)read(typeof(IdWithSlotMessage)));
		}

		/// <summary>
		/// The mech goes into the preset's hangar slot; the mech standing there goes to the depot.
		/// The answer is the mech.
		/// </summary>
		private object EquipMech(IdWithSlotMessage message)
		{
			var mech = FindMech(message.id);
			if (mech == null)
				return new ErrorMessage(ResponseError.MECH_NOT_FOUND) { error = "No mech " + message.id };
			foreach (var other in Data.Player.mechs.FindAll(m => m.hangarSlot == message.hangarSlotNumber && m.presetIndex == message.PresetIndex))
				other.hangarSlot = -1;
			mech.hangarSlot = message.hangarSlotNumber;
			mech.presetIndex = message.PresetIndex;
			return mech;
		}
	}
}
