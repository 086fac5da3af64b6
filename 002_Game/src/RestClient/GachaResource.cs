using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using RSG;

namespace RestClient
{
	/// <summary>
	/// Client for the "gacha" endpoints: the happenings the garage shows (their badges), the
	/// containers of a preset, opening a container and the rewards it gave before.
	/// </summary>
	public class GachaResource : PromiseResource
	{
		public GachaResource() : base("gacha") {}

		public IPromise<GarageBadgesSettings> GetBadges()
		{
			return DoGet<GarageBadgesSettings>("badges");
		}

		/// <summary>
		/// The containers of the preset (one of GachaPresetType's names).
		/// </summary>
		public IPromise<GachaClientSettings> GetContainers(string presetType)
		{
			return DoPost<GachaClientSettings>("containers", new GachaGetAllMessage { PresetType = presetType });
		}

		/// <summary>
		/// Opens the container; the answer holds the rewards, the player's totals after them and
		/// the container that replaces the opened one.
		/// </summary>
		public IPromise<PlayerRewardMessage> Open(GachaOpenMessage message)
		{
			return DoPost<PlayerRewardMessage>("open", message);
		}

		public IPromise<RewardItemsMessage> GetRewardHistory(GachaGetAllMessage message)
		{
			return DoPost<RewardItemsMessage>("history", message);
		}
	}
}
