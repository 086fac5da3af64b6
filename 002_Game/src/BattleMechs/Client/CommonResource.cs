using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// The "common" REST endpoints: where the player came from (advertising campaigns and links).
	/// </summary>
	public class CommonResource : AbstractResource
	{
		public CommonResource() : base("common")
		{
		}

		/// <summary>
		/// Tells the server the campaign that brought the player, with the device's ids and the store.
		/// </summary>
		public Holder RegisterAdvertising(string campaignId, string appsFlyerId, string adsId, Action<IdWithMessage> onSuccess, ErrorCallback onError)
		{
			var message = new RegisterAdvMessage
			{
				AdvCompaignId = campaignId,
				AppsflyerDeviceId = appsFlyerId,
				AdvertisingIdentifier = adsId,
				Store = Store
			};
			return DoPost("registeradvertising", message, onSuccess, onError);
		}

		/// <summary>
		/// Records the advertising link the game was opened with; nobody waits for the answer.
		/// </summary>
		public Holder RegisterAdvertisingLink(string link)
		{
			return DoPost("registeradvertisinglink", new BeanWithName(link), null, null);
		}

		/// <summary>
		/// Tells the server the player's answer to the rate-the-game prompt (RateResponses).
		/// </summary>
		public Holder RateResponse(string choice, Action onSuccess, ErrorCallback onError)
		{
			return DoPost("rate", new BeanWithId(choice), onSuccess, onError);
		}

		/// <summary>
		/// Asks the unseen counts of the quests and the clan since the marks last viewed (the clan's
		/// mark goes in the list under the id "clan").
		/// </summary>
		public Holder Badge(long questLastModificationViewed, long clanLastModificationViewed, Action<BadgeResponseMessage> onSuccess, ErrorCallback onError)
		{
			var message = new BadgeRequestMessage(questLastModificationViewed)
			{
				questsLastModificationViewed = new List<IdWithLong> { new IdWithLong { id = "clan", value = clanLastModificationViewed } }
			};
			return DoPost("badge", message, onSuccess, onError);
		}
	}
}
