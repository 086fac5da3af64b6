using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Inbox;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// The player's inbox on the server: like the clan calls, these go through HangarClient with full paths.
	/// </summary>
	public class CommunicationResource : AbstractResource
	{
		public CommunicationResource() : base("communication")
		{
		}

		/// <summary>
		/// One page of inbox messages, each an envelope of one protobuf-encoded message.
		/// </summary>
		public Holder GetInboxMessages(int? limit, string fromMsgId, DateTime? fromDate, DateTime? toDate, Action<IEnumerable<ChannelMessageEnvelop>> onSuccess, ErrorCallback onError)
		{
			var query = new GetPersistentMessagesQuery {Limit = limit, FromId = fromMsgId, FromDate = fromDate, ToDate = toDate};
			return ApplicationContext.HangarClient.Request<List<ChannelMessageEnvelop>>(Routing.GetPersistentMessages, query, onSuccess, onError);
		}

		public Holder MarkMessagesAsFavorite(List<string> ids, Action onSuccess, ErrorCallback onError)
		{
			var command = new MarkAsFavoriteCommand {MessagesIds = ids};
			return ApplicationContext.HangarClient.Request(Routing.Inbox.MarkAsFavorite, command, onSuccess, onError);
		}

		public Holder MarkMessagesAsReaded(List<string> ids, Action onSuccess, ErrorCallback onError)
		{
			var command = new MarkAsReadedCommand {MessagesIds = ids};
			return ApplicationContext.HangarClient.Request(Routing.Inbox.MarkAsReaded, command, onSuccess, onError);
		}
	}
}
