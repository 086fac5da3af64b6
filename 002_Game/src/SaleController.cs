using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Chest;
using Game.Core;
using Scripts.Utils;

/// <summary>
/// The sale of the player's mechs, equipment and modules.
/// </summary>
public class SaleController : Service
{
	/// <summary>
	/// The player's item of that kind and id, or null when the player hasn't got it (or it is of a
	/// kind that isn't sold).
	/// </summary>
	public static ISellableItem FindSellable(UpgradeType type, string itemId)
	{
		switch (type)
		{
			case UpgradeType.MECH:
				return Player.garage.GetMechInfoById(itemId);
			case UpgradeType.EQUIPMENT:
				return Player.equipment.GetEquipmentById(itemId);
			case UpgradeType.MODULE:
				return MenuContext.ModulesService.GetModuleInfoById(itemId);
			default:
				return null;
		}
	}

	/// <summary>
	/// Sells the player's items of one kind. Once the server has sold them the player is loaded
	/// again (its money and items), then the answer goes to onSuccess; a refusal goes to onError.
	/// </summary>
	public Holder SellItem(UpgradeType type, List<string> itemIds, Action<WalletUpdateMessage> onSuccess, ErrorCallback onError)
	{
		return RestApiClient.PlayerResource.Sell(type, itemIds, response =>
		{
			Player.Load(() => onSuccess.SafeInvoke(response), onError);
		}, onError);
	}
}
