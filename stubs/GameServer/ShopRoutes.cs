// Stands in for the game server's shop: mechs and items bought for soft money, and items put into and taken off a mech's slot.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;

namespace GameServer
{
	internal sealed partial class Routes
	{
		/// <summary>
		/// An upgrade in the rush window takes half its time (the game's fixed "2x", UpgradeRushWidget).
		/// </summary>
		private const int RushTimeDivisor = 2;

		private void AddShopRoutes()
		{
			_handlers["mech/buy"] = (p, read) => BuyMech((AddAndEquipMessage)read(typeof(AddAndEquipMessage)));
			_handlers["equipment/buy"] = (p, read) => BuyEquipment((AddAndEquipMessage)read(typeof(AddAndEquipMessage)));
			_handlers["equipment/equip"] = (p, read) => EquipItem((EquipEquipmentMessage)read(typeof(EquipEquipmentMessage)));
			_handlers["equipment/unequip"] = (p, read) => UnEquipItem((BeanWithId)read(typeof(BeanWithId)));
		}

		/// <summary>
		/// Takes the soft price of the type's first level and rank; false when the player can't pay.
		/// </summary>
		private bool PaySoftPrice(FullTypeMessage type)
		{
			if (Data.Player.softMoney < type.softPrice)
				return false;
			Data.Player.softMoney -= type.softPrice;
			return true;
		}

		private static string NewId(string kind)
		{
			return kind + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>
		/// A mech of the type (level 1, rank 1) for its soft price, into the hangar slot; the mech
		/// standing there goes to the depot.
		/// </summary>
		private object BuyMech(AddAndEquipMessage message)
		{
			var types = Data.Garage.types.mechTypes;
			var type = types == null ? null : types.Find(t => t.id == message.id && t.level == 1 && t.rank == 1);
			if (type == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No mech type " + message.id };
			if (!PaySoftPrice(type))
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Not enough soft money" };
			if (Data.Player.mechs == null)
				Data.Player.mechs = new Collection<MechMessage>();
			foreach (var other in Data.Player.mechs.FindAll(m => m.hangarSlot == message.slotNumber))
				other.hangarSlot = -1;
			var mech = new MechMessage
			{
				id = NewId("mech"),
				itemId = type.id,
				level = 1,
				rank = 1,
				displayLevel = type.displayLevel,
				healthPoints = type.maxHealthPoints,
				maxHealthPoints = type.maxHealthPoints,
				hangarSlot = message.slotNumber
			};
			Data.Player.mechs.Add(mech);
			return new MechBuyMessage { mechMessage = mech };
		}

		/// <summary>
		/// An item of the type (level 1, rank 1) for its soft price, with the type's upgrade price and
		/// time, into the mech's slot when one is named.
		/// </summary>
		private object BuyEquipment(AddAndEquipMessage message)
		{
			var types = Data.Garage.types.equipmentTypes;
			var type = types == null ? null : types.Find(t => t.id == message.id && t.level == 1 && t.rank == 1);
			if (type == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No item type " + message.id };
			if (!PaySoftPrice(type))
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Not enough soft money" };
			if (Data.Player.equipment == null)
				Data.Player.equipment = new Collection<Equipment>();
			var item = new Equipment { id = NewId("item"), itemId = type.id, level = 1, rank = 1, displayLevel = type.displayLevel, slotNumber = -1,
				softUpgradeCost = type.softUpgradeCost, upgradeTime = type.upgradeTime, RushUpgradeTime = type.upgradeTime / RushTimeDivisor };
			Data.Player.equipment.Add(item);
			if (!string.IsNullOrEmpty(message.mechId))
			{
				var answer = EquipItem(new EquipEquipmentMessage(item.id, message.mechId, message.slotNumber));
				if (answer is ErrorMessage)
					return answer;
			}
			return item;
		}

		/// <summary>
		/// Puts the player's item into the mech's slot, taking off the item there and the item
		/// from its former slot; the answer is the mech.
		/// </summary>
		private object EquipItem(EquipEquipmentMessage message)
		{
			var item = FindEquipment(message.equipmentId);
			if (item == null)
				return new ErrorMessage(ResponseError.EQUIP_NOT_FOUND) { error = "No item " + message.equipmentId };
			var mech = FindMech(message.mechId);
			if (mech == null)
				return new ErrorMessage(ResponseError.MECH_NOT_FOUND) { error = "No mech " + message.mechId };
			foreach (var other in Data.Player.equipment.FindAll(e => e.mechId == mech.id && e.slotNumber == message.slotNumber))
			{
				other.mechId = null;
				other.slotNumber = -1;
			}
			var former = FindMech(item.mechId);
			if (former != null)
				TakeOff(former, item.slotNumber);
			TakeOff(mech, message.slotNumber);
			item.mechId = mech.id;
			item.slotNumber = message.slotNumber;
			if (mech.slots == null)
				mech.slots = new List<SlotsKeyValuePair>();
			mech.slots.Add(new SlotsKeyValuePair { key = message.slotNumber, value = new IdWithType { id = item.id, typeId = item.itemId, level = item.level, rank = item.rank } });
			if (mech.EquipSlotList == null)
				mech.EquipSlotList = new List<MechItemMessage>();
			mech.EquipSlotList.Add(new MechItemMessage { id = item.id, typeId = item.itemId, level = item.level, rank = item.rank, MechSlot = message.slotNumber });
			return mech;
		}

		/// <summary>
		/// Takes the player's item off its mech's slot; the answer is the mech.
		/// </summary>
		private object UnEquipItem(BeanWithId message)
		{
			var item = FindEquipment(message.id);
			if (item == null)
				return new ErrorMessage(ResponseError.EQUIP_NOT_FOUND) { error = "No item " + message.id };
			var mech = FindMech(item.mechId);
			if (mech == null)
				return new ErrorMessage(ResponseError.MECH_NOT_FOUND) { error = "Item " + message.id + " is on no mech" };
			TakeOff(mech, item.slotNumber);
			item.mechId = null;
			item.slotNumber = -1;
			return mech;
		}

		private static void TakeOff(MechMessage mech, int slot)
		{
			if (mech.slots != null)
				mech.slots.RemoveAll(s => s.key == slot);
			if (mech.EquipSlotList != null)
				mech.EquipSlotList.RemoveAll(s => s.MechSlot == slot);
		}
	}
}
