using BattleMechs.Client.Message;
using Game.Core;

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
}
