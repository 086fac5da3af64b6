// Stands in for the game server's sale of the player's mechs and items.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Chest;
using BattleMechs.Client.Message.Gacha.Reward;

namespace GameServer
{
	internal sealed partial class Routes
	{
		private void AddSaleRoutes()
		{
			_handlers["player/sell"] = (p, read) => Sell(p, (List<string>)read(typeof(List<string>)));
		}

		/// <summary>
		/// Sells the player's items of the kind in the route (BODY: mechs, WEAPON: equipment) for
		/// their soft sell prices, all or none: a mech standing in a hangar slot or an item on a
		/// mech is refused (SELL_DISABLED, ITEM_IS_EQUIPPED), one the player hasn't got is not found.
		/// </summary>
		private object Sell(string type, List<string> ids)
		{
			bool mechs = type == "BODY" || type == "MECH";
			if (!mechs && type != "WEAPON" && type != "EQUIPMENT")
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "Nothing of kind " + type + " is sold" };
			var sold = new List<AbstractPlayerMechItemMessage>();
			long soft = 0;
			foreach (var id in ids ?? new List<string>())
			{
				if (mechs)
				{
					var mech = Data.Player.mechs == null ? null : Data.Player.mechs.Find(m => m.id == id);
					if (mech == null)
						return new ErrorMessage(ResponseError.MECH_NOT_FOUND) { error = "No mech " + id };
					if (mech.hangarSlot >= 0)
						return new ErrorMessage(ResponseError.SELL_DISABLED) { error = "Mech " + id + " stands in a hangar slot" };
					soft += SoftOf(mech.SellPrice);
					continue;
				}
				var item = Data.Player.equipment == null ? null : Data.Player.equipment.Find(e => e.id == id);
				if (item == null)
					return new ErrorMessage(ResponseError.EQUIP_NOT_FOUND) { error = "No item " + id };
				if (!string.IsNullOrEmpty(item.mechId))
					return new ErrorMessage(ResponseError.ITEM_IS_EQUIPPED) { error = "Item " + id + " is on mech " + item.mechId };
				soft += SoftOf(item.SellPrice);
			}
			if (mechs)
				Data.Player.mechs.RemoveAll(m => ids.Contains(m.id));
			else
				Data.Player.equipment.RemoveAll(e => ids.Contains(e.id));
			Data.Player.softMoney += soft;
			return new WalletUpdateMessage
			{
				CurrentContent = new Collection<ContentItemInfo> { new ContentItemInfo { Type = "SOFT", Value = Data.Player.softMoney } },
				ContentDelta = new Collection<ContentItemInfo> { new ContentItemInfo { Type = "SOFT", Value = soft } }
			};
		}

		private static long SoftOf(IdWithLong price)
		{
			return price != null && price.id == "SOFT" ? price.value : 0;
		}
	}
}
