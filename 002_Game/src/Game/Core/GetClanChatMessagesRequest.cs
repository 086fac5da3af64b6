/*
 * Fetches a page of clan chat messages through the REST client's clan resource and turns each
 * returned envelope's data bytes into a TextMessage with protobuf deserialization. The base class
 * gets the success callback and the shared timeout list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Notifications;


namespace Game.Core
{
	public sealed class GetClanChatMessagesRequest : GuaranteedRequest<IEnumerable<ChannelMessageEnvelop>, List<TextMessage>, GetClanChatMessagesRequest>
	{
		public GetClanChatMessagesRequest(long clanID, int limit, string lastMessageID, OnSuccess onSuccess)
			: base(onSuccess, _timeouts)
		{
			_clanID = clanID;
			_lastMessageID = lastMessageID;
			_limit = limit;
		}

		protected override Holder DoRequest(Action<IEnumerable<ChannelMessageEnvelop>> onSuccess, ErrorCallback onFailure)
		{
			return RestApiClient.ClanResource.GetClanChatMessages(_clanID, _limit, _lastMessageID, onSuccess, onFailure);
		}

		protected override List<TextMessage> Convert(IEnumerable<ChannelMessageEnvelop> response)
		{
			// The response is copied into a list so ConvertAll can be used. The output keeps the
			// response order, with one TextMessage per envelope.
			return new List<ChannelMessageEnvelop>(response).ConvertAll<TextMessage>(message => (TextMessage)_serializer.Deserialize(new System.IO.MemoryStream(message.Data), null, typeof(TextMessage)));
		}

		long _clanID;
		string _lastMessageID;
		int _limit;

		ProtoSerializer _serializer = new ProtoSerializer();

		/// <summary>
		/// Timeout list handed to the base constructor. It is static, so every request of this type
		/// shares it.
		/// </summary>
		private static readonly float[] _timeouts = { 5f, 10f, 10f, 10f, 30f };
	}
}
