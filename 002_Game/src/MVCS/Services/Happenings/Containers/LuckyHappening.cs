using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using RestClient;
using RSG;

namespace MVCS.Services.Happenings.Containers
{
	/// <summary>
	/// The lottery happening: its settings and the gacha containers it offers, opened through the
	/// gacha resource.
	/// </summary>
	public class LuckyHappening : IHappening
	{
		private readonly GachaResource _resource;

		public LuckyHappening(HappeningSettings settings, List<GachaContainerSettings> containers, GachaResource resource = null)
		{
			Settings = settings;
			GachaContainers = containers ?? new List<GachaContainerSettings>();
			_resource = resource ?? new GachaResource();
		}

		public HappeningSettings Settings { get; private set; }

		public List<GachaContainerSettings> GachaContainers { get; private set; }

		public bool IsActive()
		{
			return Settings.IsRunningAt(ServerTimeUtils.currentServerTime);
		}

		/// <summary>
		/// Asks the server for the containers of the happening's preset; they replace the ones held.
		/// </summary>
		public IPromise LoadGachaContainers()
		{
			return _resource.GetContainers(Settings.OriginPresetType).Then(settings =>
			{
				GachaContainers = settings.Gachas != null ? new List<GachaContainerSettings>(settings.Gachas) : new List<GachaContainerSettings>();
				return Promise.Resolved();
			});
		}

		/// <summary>
		/// Opens the container count times (without the excluded items); the container the server
		/// answers with replaces the opened one.
		/// </summary>
		public IPromise<PlayerRewardMessage> Spin(List<string> excludedItemIds, string containerId, VideoAdWatchedMessage videoAd, int count)
		{
			var message = new GachaOpenMessage
			{
				ContainerId = containerId,
				PresetType = Settings.OriginPresetType,
				ExcludedItemIds = excludedItemIds,
				VideoAd = videoAd,
				Count = count
			};
			return _resource.Open(message).Then(reward =>
			{
				var index = GachaContainers.FindIndex(x => x.Id == containerId);
				if (reward.OverrideContainer != null && index >= 0)
					GachaContainers[index] = reward.OverrideContainer;
				return reward;
			});
		}

		/// <summary>
		/// The rewards the player got from the container before.
		/// </summary>
		public IPromise<RewardItemsMessage> GetRewardHistory(string presetType, string containerId)
		{
			return _resource.GetRewardHistory(new GachaGetAllMessage { PresetType = presetType, ContainerId = containerId });
		}
	}
}
