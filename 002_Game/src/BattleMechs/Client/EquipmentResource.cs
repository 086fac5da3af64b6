using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Client for the "equipment" endpoints: the player's items. Each call returns the Holder for
	/// the request.
	/// </summary>
	public class EquipmentResource : AbstractResource
	{
		public EquipmentResource() : base("equipment") {}

		/// <summary>
		/// One of the player's items as the server has it now ("equipment/info/{id}").
		/// </summary>
		public Holder Info(string equipmentId, Action<Equipment> onSuccess, ErrorCallback onError)
		{
			return DoGet("info", equipmentId, onSuccess, onError);
		}

		/// <summary>
		/// Puts the player's item into the mech's slot ("equipment/equip"); the answer is the mech.
		/// </summary>
		public Holder Equip(EquipEquipmentMessage message, Action<MechMessage> onSuccess, ErrorCallback onError)
		{
			return DoPost("equip", message, onSuccess, onError);
		}

		/// <summary>
		/// Takes the player's item off its mech ("equipment/unequip"); the answer is the mech.
		/// </summary>
		public Holder UnEquip(BeanWithId message, Action<MechMessage> onSuccess, ErrorCallback onError)
		{
			return DoPost("unequip", message, onSuccess, onError);
		}

		/// <summary>
		/// Buys an item of the type (the message's id), into the mech's slot when one is named
		/// ("equipment/buy"); the server takes its price and answers the new item.
		/// </summary>
		public Holder Buy(AddAndEquipMessage message, Action<Equipment> onSuccess, ErrorCallback onError)
		{
			return DoPost("buy", message, onSuccess, onError);
		}

		/// <summary>
		/// Starts the item's paid upgrade to the level ("equipment/upgrade/{level}").
		/// </summary>
		public Holder Upgrade(string equipmentId, string typeId, int level, string sourceUI, Action<UpgradeResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("upgrade/" + level, new BeanWithId { id = equipmentId }, onSuccess, onError);
		}

		/// <summary>
		/// Ends the item's running upgrade at once for hard currency ("equipment/skipupgrade/{level}").
		/// </summary>
		public Holder SkipUpgrade(string equipmentId, string typeId, int level, string sourceUI, Action<UpgradeEndResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("skipupgrade/" + level, new BeanWithId { id = equipmentId }, onSuccess, onError);
		}

		/// <summary>
		/// Upgrades the item at once for its fast-upgrade price ("equipment/fastupgrade/{level}").
		/// </summary>
		public Holder FastUpgrade(string equipmentId, string typeId, int level, string sourceUI, Action<UpgradeEndResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("fastupgrade/" + level, new BeanWithId { id = equipmentId }, onSuccess, onError);
		}

		/// <summary>
		/// Takes a rewarded video watched at the place off the item's running upgrade
		/// ("equipment/upgradebyvideo/{place}"); the answer is the upgrade with the time left.
		/// </summary>
		public Holder UpgradeByVideo(string itemId, VideoAdInGame placement, Action<UpgradeResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("upgradebyvideo/" + placement, new BeanWithId { id = itemId }, onSuccess, onError);
		}
	}
}
