using System;
using System.Collections.Generic;
using Game.Core;
using Scripts.Utils;
using BattleMechs.Client;
using BattleMechs.Client.Message;

/// <summary>
/// The player's equipment (Player.equipment), read from the server's player data, and the
/// server's equipment types (shared by all, set when the server sends them).
/// </summary>
public class EquipmentAdapter
{
	private static List<EquipmentFullTypeMessage> _serverEquipmentTypes;

	public static void SetServerEquipmentTypes(List<EquipmentFullTypeMessage> serverEquipmentTypes)
	{
		_serverEquipmentTypes = serverEquipmentTypes;
	}

	/// <summary>
	/// Null when no type matches or the server hasn't sent the types.
	/// </summary>
	public static EquipmentFullTypeMessage GetServerEquipmentType(string typeId, int level, int rank)
	{
		return _serverEquipmentTypes == null ? null : _serverEquipmentTypes.Find(t => t.id == typeId && t.level == level && t.rank == rank);
	}

	/// <summary>
	/// The equipment of the lowest level of the rank.
	/// </summary>
	public static EquipmentFullInfo GetStartEquipment(string typeId, int rank)
	{
		return new EquipmentFullInfo(typeId, 1, rank);
	}

	/// <summary>
	/// The equipment of the highest level of the rank; null when the rank has no type.
	/// </summary>
	public static EquipmentFullInfo GetTopEquipment(string typeId, int rank)
	{
		EquipmentFullTypeMessage top = null;
		if (_serverEquipmentTypes != null)
		{
			foreach (var type in _serverEquipmentTypes)
			{
				if (type.id == typeId && type.rank == rank && (top == null || type.level > top.level))
				{
					top = type;
				}
			}
		}
		return top != null ? new EquipmentFullInfo(top.id, top.level, top.rank) : null;
	}

	/// <summary>
	/// What the shop sells that fits the slot: each equipment type the server marks as in the shop,
	/// at the level and rank it is sold at, not yet the player's.
	/// </summary>
	public static List<EquipmentFullInfo> GetShopEquipment(EquipmentFlags slotFlags)
	{
		var result = new List<EquipmentFullInfo>();
		if (_serverEquipmentTypes == null)
		{
			return result;
		}
		foreach (var type in _serverEquipmentTypes)
		{
			if (!type.inShop)
			{
				continue;
			}
			var item = new EquipmentFullInfo(type.id, type.level, type.rank);
			if (item.IsEquipable((int)slotFlags))
			{
				result.Add(item);
			}
		}
		return result;
	}

	/// <summary>
	/// The player's items that fit the slot flags and stand on no mech; with withItemInSlot also
	/// the one in the mech's slot, with withEquippedElsewhere also those on other slots or mechs.
	/// </summary>
	public List<IUpgradableItem> GetFreeEquipment(string mechId, int slot, int slotFlags, bool withItemInSlot, bool withEquippedElsewhere)
	{
		var result = new List<IUpgradableItem>();
		foreach (var equipment in PlayerEquipment)
		{
			var equipped = equipment.slotNumber >= 0 && !string.IsNullOrEmpty(equipment.mechId);
			var inThisSlot = equipped && equipment.mechId == mechId && equipment.slotNumber == slot;
			if (equipped && !(inThisSlot ? withItemInSlot : withEquippedElsewhere))
			{
				continue;
			}
			var item = GetEquipmentById(equipment.id);
			if (item.IsEquipable(slotFlags))
			{
				result.Add(item);
			}
		}
		return result;
	}

	/// <summary>
	/// The types of the player's items, each once, in the order the server lists the items (the
	/// first got first).
	/// </summary>
	public List<string> GetItemsOrder()
	{
		var result = new List<string>();
		foreach (var equipment in PlayerEquipment)
		{
			if (!result.Contains(equipment.itemId))
			{
				result.Add(equipment.itemId);
			}
		}
		return result;
	}

	/// <summary>
	/// Loads the equipment again: it comes with the player's full state from the server. A failure
	/// hands on the server's error.
	/// </summary>
	public Holder LoadEquipment(Action onSuccess, Action<ErrorMessage> onCriticalError)
	{
		return Player.Load(onSuccess, (status, code, message) => onCriticalError.SafeInvoke(message));
	}

	private static IEnumerable<Equipment> PlayerEquipment
	{
		get
		{
			var player = Player.ServerPlayerData;
			return player != null && player.equipment != null ? player.equipment : new Equipment[0];
		}
	}

	/// <summary>
	/// The server record of the player's item; null when the player hasn't got it.
	/// </summary>
	public Equipment GetServerEquipment(string id)
	{
		foreach (var equipment in PlayerEquipment)
		{
			if (equipment.id == id)
			{
				return equipment;
			}
		}
		return null;
	}

	public EquipmentFullInfo GetEquipmentById(string id)
	{
		var equipment = GetServerEquipment(id);
		if (equipment == null)
		{
			return null;
		}
		var info = new EquipmentFullInfo(equipment);
		info.SetUpgrade(PlayerGarage.FindUpgrade(id));
		return info;
	}

	/// <summary>
	/// Reads the item again from the server into the player's equipment and tells of the change
	/// (ItemUpdatedMessage); onSuccess then gets the fresh item.
	/// </summary>
	public Holder UpdateItemInfo(string equipmentId, Action<EquipmentFullInfo> onSuccess, ErrorCallback onFail = null)
	{
		return RestApiClient.EquipmentResource.Info(equipmentId, equipment =>
		{
			var player = Player.ServerPlayerData;
			if (player.equipment == null)
			{
				player.equipment = new Collection<Equipment>();
			}
			var index = player.equipment.FindIndex(e => e.id == equipment.id);
			if (index != -1)
			{
				player.equipment[index] = equipment;
			}
			else
			{
				player.equipment.Add(equipment);
			}
			var info = GetEquipmentById(equipment.id);
			Game.Mail.ItemUpdatedMessage.Send(info);
			onSuccess.SafeInvoke(info);
		}, onFail);
	}

	/// <summary>
	/// Starts the item's upgrade (MenuContext.UpgradeController); success hands on the item as the
	/// garage holds it then.
	/// </summary>
	public void UpgradeItem(EquipmentFullInfo item, Action<EquipmentFullInfo> onSuccess, Action<PlayerRequestFailInfo> onFail)
	{
		MenuContext.UpgradeController.StartUpgrade(item, "Cheats", upgraded => onSuccess.SafeInvoke(GetEquipmentById(item.Id)), Player.FailCallback(onFail), null);
	}
}
