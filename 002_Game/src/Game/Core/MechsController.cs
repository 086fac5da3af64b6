using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Scripts.Utils;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// The menu's mechs (MenuContext.Mechs): keeps the player's mechs in step with the server.
	/// </summary>
	public class MechsController : Service
	{
		/// <summary>
		/// Reads the mech again from the server into the garage, which posts ItemUpdatedMessage;
		/// onSuccess then gets the fresh mech. An empty id (no mech) asks nothing.
		/// </summary>
		public void UpdateMech(string mechId, Action<MechFullInfo> onSuccess = null)
		{
			if (string.IsNullOrEmpty(mechId))
			{
				return;
			}

			Player.garage.UpdateMechInfo(mechId, onSuccess, OnUpdateFailed);
		}

		/// <summary>
		/// The mech that has just come into a hangar slot.
		/// </summary>
		public event Action<MechFullInfo> onMechSwitched;

		/// <summary>
		/// Buys the shop mech into the hangar slot when the wallet covers its price (mech/buy); the
		/// garage takes the new mech and the wallet the server's balance. A price the wallet can't
		/// cover asks the server nothing. onDone and onFinally run once the purchase ends either way.
		/// The mech that stood in the slot (moved to the depot) is read again.
		/// </summary>
		public void BuyMech(MechFullInfo mech, int slot, string source, Action onDone, Action onFinally)
		{
			var previous = MenuContext.GaragePresetsService.GetPresetMechBySlot(slot);
			Action end = () =>
			{
				onDone.SafeInvoke();
				onFinally.SafeInvoke();
			};
			MenuContext.Wallet.TryBuy(mech.Cost, "buy/mech", source, () =>
			{
				RestApiClient.MechResource.Buy(new AddAndEquipMessage(mech.TypeId, null, slot), answer =>
				{
					Player.garage.UpdateMechInfo(answer.mechMessage);
					if (previous != null)
					{
						UpdateMech(previous.id);
					}
					Player.LoadLightInfo(end, (status, code, message) => end());
					onMechSwitched.SafeInvoke(Player.garage.GetMechInfoById(answer.mechMessage.id));
				}, (status, code, message) =>
				{
					Debug.LogWarning("[MechsController] mech not bought: " + code);
					end();
				});
			}, null, end);
		}

		/// <summary>
		/// Puts the player's mech into the active preset's hangar slot (mech/equip); the garage
		/// takes the mech the server answers, loaded again with the one it replaced.
		/// </summary>
		public void EquipMech(MechFullInfo mech, int slot)
		{
			var message = new IdWithSlotMessage(mech.Id, MenuContext.GaragePresetsService.ActivePreset, slot);
			RestApiClient.MechResource.Equip(message, answer =>
			{
				Player.Load(() => onMechSwitched.SafeInvoke(Player.garage.GetMechInfoById(answer.id)), OnUpdateFailed);
			}, OnUpdateFailed);
		}

		private void OnUpdateFailed(int status, ResponseError code, ErrorMessage message)
		{
			Debug.LogError("[MechsController] mech update failed: " + status + " " + code);
		}
	}
}
