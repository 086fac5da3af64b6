using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;

namespace Game.Core
{
	/// <summary>
	/// An upgrade sped up by a rewarded video watched for it (the upgrade popup's video button).
	/// </summary>
	public static class UpgradeByVideoExtensions
	{
		/// <summary>
		/// Tells the server the video at the place was watched for the item's running upgrade; its
		/// answer (the upgrade with less time left) replaces the one kept, the controller watches the
		/// running upgrades again, and the item is read anew for onSuccess.
		/// </summary>
		public static Holder UpgardeByVideo(this UpgradeController controller, IUpgradableItem item, VideoAdInGame placement,
			Action<IUpgradableItem> onSuccess, ErrorCallback onError)
		{
			Action<UpgradeResponse> onAnswer = upgrade =>
			{
				MenuContext.VideoAdStateService.Apply(upgrade);
				if (Player.serverPlayerData.upgrades == null)
				{
					Player.serverPlayerData.upgrades = new Collection<UpgradeResponse>();
				}
				Player.serverPlayerData.upgrades.RemoveAll(u => u.itemId == upgrade.itemId);
				Player.serverPlayerData.upgrades.Add(upgrade);
				// A garage with no finished upgrades: the controller only looks at the running ones.
				controller.Apply(new GarageMessage { fullPlayer = new FullPlayer() });
				switch (upgrade.type)
				{
					case UpgradeType.MECH:
						Player.garage.UpdateMechInfo(upgrade.itemId, m => onSuccess(m), onError);
						break;
					case UpgradeType.EQUIPMENT:
						Player.equipment.UpdateItemInfo(upgrade.itemId, e => onSuccess(e), onError);
						break;
					case UpgradeType.MODULE:
						MenuContext.ModulesService.Get(upgrade.itemId, m => onSuccess(m), onError);
						break;
				}
			};
			if (item is MechFullInfo)
			{
				return RestApiClient.MechResource.UpgradeByVideo(item.Id, placement, onAnswer, onError);
			}
			if (item is EquipmentFullInfo)
			{
				return RestApiClient.EquipmentResource.UpgradeByVideo(item.Id, placement, onAnswer, onError);
			}
			if (item is ModuleFullInfo)
			{
				return RestApiClient.ModuleResource.UpgradeByVideo(item.Id, placement, onAnswer, onError);
			}
			onError.Invoke(0, ResponseError.WRONG_REQUEST, null);
			return null;
		}
	}
}
