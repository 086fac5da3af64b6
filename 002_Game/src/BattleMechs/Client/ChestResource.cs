/*
 * Promise-based client for the "chest" folder on top of PromiseResource. Regular chest status,
 * opening and the cheat call post an empty object, while battle chest status and honor rewards are
 * plain GETs. The two ad calls post a VideoAdWatchedMessage holding the placement's enum name.
 */
using RestClient;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Chest;
using RSG;

namespace BattleMechs.Client
{
	/// <summary>
	/// Chest.
	/// </summary>
	public class ChestResource : PromiseResource, IChestResource
	{
		public ChestResource() : base("chest") {}

		public IPromise<RegularChestStatusMessage> GetChestStatus()
		{
			return DoPost<RegularChestStatusMessage>("regular/status", new object());
		}

		public IPromise<RegularChestOpenRewardMessage> OpenChests()
		{
			return DoPost<RegularChestOpenRewardMessage>("regular/open", new object());
		}

		public IPromise<BattleChestStatusMessage> GetBattleChestStatus()
		{
			return DoGet<BattleChestStatusMessage>("battle/status");
		}

		public IPromise<WalletUpdateMessage> CheatChestAdd()
		{
			return DoPost<WalletUpdateMessage>("cheat/chest/add", new object());
		}

		/// <summary>
		/// Only the placement is set, with no id, so the call names no particular chest.
		/// </summary>
		public IPromise<RegularChestInfoLite> SkipByAd(VideoAdInGame placement)
		{
			var message = new VideoAdWatchedMessage { Placement = placement.ToString() };
			return DoPost<RegularChestInfoLite>("regular/video-ad/forward1", message); 
		}

		public IPromise<BattleChestStatusMessage> GetHonorRewards()
		{
			return DoGet<BattleChestStatusMessage>("battle/honor-rewards");
		}

		/// <summary>
		/// Unlike SkipByAd, the chest id goes into the message, and the reply is typed as string.
		/// </summary>
		public IPromise<string> UpgradeRewardByAd(string chestId, VideoAdInGame placement)
		{
			var message = new VideoAdWatchedMessage { id = chestId, Placement = placement.ToString() };
			return DoPost<string>("battle/video-ad/reward", message);
		}
	}
}
