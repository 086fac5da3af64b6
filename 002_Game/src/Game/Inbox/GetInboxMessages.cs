/*
 * Inbox request that loads channel message envelopes through the REST communication resource. The
 * constructor keeps an optional limit, starting message id and date range, and passes the
 * callbacks, retry count and timeouts to the base; DoRequest forwards those filters with the
 * callbacks the base supplies and returns the resulting holder.
 */
using System;
using System.Collections.Generic;

using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Communication;

using Game.Core;
using Game.Requests;

namespace Game.Inbox
{
	public class GetInboxMessages :
		InboxRequest<IEnumerable<ChannelMessageEnvelop>, GetInboxMessages>
	{
		private int? _limit;
		private string _fromMsgId;
		private DateTime? _fromDate;
		private DateTime? _toDate;

		public GetInboxMessages(
			int? limit,
			string fromMsgId,
			DateTime? fromDate,
			DateTime? toDate,
			OnSuccess onSuccess,
			OnFailure onFailure,
			int retryCount,
			float[] timeouts) : base(onSuccess, onFailure, retryCount, timeouts)
		{
			_limit = limit;
			_fromMsgId = fromMsgId;
			_fromDate = fromDate;
			_toDate = toDate;
		}

		protected override Holder DoRequest(
			Action<IEnumerable<ChannelMessageEnvelop>> onSuccess,
			ErrorCallback onFailure)
		{
			return RestApiClient.CommunicationResource.GetInboxMessages( _limit, _fromMsgId, _fromDate, _toDate, onSuccess, onFailure );
		}

	}
}
