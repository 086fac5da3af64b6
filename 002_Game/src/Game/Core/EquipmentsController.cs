using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Scripts.Utils;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// The menu's items (MenuContext.Equipments): puts the player's items into a mech's slots and
	/// buys new ones, keeping the garage in step with the server's answers.
	/// </summary>
	public class EquipmentsController : Service
	{
		/// <summary>
		/// The mech, the slot and the item that now stands in it, once the server has answered.
		/// </summary>
		public event Action<string, int, EquipmentFullInfo> onSlotItemChanged;

		/// <summary>
		/// Asks the server to put the item into the mech's slot (equipment/equip); the garage takes
		/// the mech it answers, and the one the item replaced, then the item, are read again before
		/// onSlotItemChanged tells of the change.
		/// </summary>
		public void EquipItemInSlot(string mechId, int slot, EquipmentFullInfo item)
		{
			var previous = ItemInSlot(mechId, slot);
			RestApiClient.EquipmentResource.Equip(new EquipEquipmentMessage(item.Id, mechId, slot), answer =>
			{
				Player.garage.UpdateMechInfo(answer);
				ReadAgain(previous, item.Id, fresh => onSlotItemChanged.SafeInvoke(mechId, slot, fresh));
			}, OnFailed);
		}

		/// <summary>
		/// The strip's equip button: puts the item into the mech's slot; the item already standing
		/// there is taken off (its "Unequip").
		/// </summary>
		public void ToggleItemInSlot(string mechId, int slot, EquipmentFullInfo item)
		{
			var current = ItemInSlot(mechId, slot);
			if (current != null && current.Id == item.Id)
			{
				UnEquipItem(mechId, slot, item);
				return;
			}
			EquipItemInSlot(mechId, slot, item);
		}

		/// <summary>
		/// Asks the server to take the item off its mech (equipment/unequip); the garage takes the
		/// mech it answers, and the item is read again before onSlotItemChanged tells of the empty slot.
		/// </summary>
		private void UnEquipItem(string mechId, int slot, EquipmentFullInfo item)
		{
			RestApiClient.EquipmentResource.UnEquip(new BeanWithId(item.Id), answer =>
			{
				Player.garage.UpdateMechInfo(answer);
				Player.equipment.UpdateItemInfo(item.Id, fresh => onSlotItemChanged.SafeInvoke(mechId, slot, null));
			}, OnFailed);
		}

		/// <summary>
		/// Buys an item of the type into the mech's slot when the wallet covers its price
		/// (equipment/buy); the player's items take the one it replaced, then the new one, the mech
		/// and the wallet the server's state. A price the wallet can't cover asks the server nothing.
		/// onDone and onFinally run once the purchase ends either way.
		/// </summary>
		public void BuyItem(string mechId, int slot, IUpgradableItem item, string source, Action onDone, Action onFinally)
		{
			var previous = ItemInSlot(mechId, slot);
			Action end = () =>
			{
				onDone.SafeInvoke();
				onFinally.SafeInvoke();
			};
			MenuContext.Wallet.TryBuy(item.Cost, "buy/equipment", source, () =>
			{
				RestApiClient.EquipmentResource.Buy(new AddAndEquipMessage(item.TypeId, mechId, slot), answer =>
				{
					ReadAgain(previous, answer.id, fresh =>
					{
						if (!string.IsNullOrEmpty(mechId))
						{
							Player.garage.UpdateMechInfo(mechId, mech => onSlotItemChanged.SafeInvoke(mechId, slot, fresh), OnFailed);
						}
					});
					Player.LoadLightInfo(end, (status, code, message) => end());
				}, (status, code, message) =>
				{
					OnFailed(status, code, message);
					end();
				});
			}, null, end);
		}

		/// <summary>
		/// The item standing in the mech's slot, or null.
		/// </summary>
		private static EquipmentFullInfo ItemInSlot(string mechId, int slot)
		{
			var mech = Player.garage.GetMechInfoById(mechId);
			return mech == null ? null : mech.GetEquipmentInSlot(slot);
		}

		/// <summary>
		/// Reads again the item a slot's change replaced, when there is one, then the item itself,
		/// so that onRead finds both as the server has them.
		/// </summary>
		private static void ReadAgain(EquipmentFullInfo replaced, string itemId, Action<EquipmentFullInfo> onRead)
		{
			Action read = () => Player.equipment.UpdateItemInfo(itemId, onRead);
			if (replaced == null || replaced.Id == itemId)
			{
				read();
				return;
			}
			Player.equipment.UpdateItemInfo(replaced.Id, fresh => read(), (status, code, message) => read());
		}

		private void OnFailed(int status, ResponseError code, ErrorMessage message)
		{
			Debug.LogWarning("[EquipmentsController] item not changed: " + status + " " + code);
		}
	}
}
