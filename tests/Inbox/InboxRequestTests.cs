/*
 * Sends inbox requests through the network layer to a handler that answers as the hangar. Hangar
 * decodes each request body with the same ProtoSerializer, records it in _sent, and replies with a
 * response tagged by the request's id and number. _failuresLeft makes the first tries answer 500
 * with an error body, so retries can be counted. The class runs in the Network collection so no
 * other test sets PhotonCloud.OperationHandler at the same time, and Dispose clears the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Inbox;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Inbox;
using Game.Network;
using UnityEngine;
using Xunit;

namespace Tests.Inbox
{
	/// <summary>
	/// The inbox requests go to the hangar (PhotonCloud.OperationHandler answers as it) through
	/// RestApiClient.CommunicationResource, and are tried again after a failed try.
	/// </summary>
	[Collection("Network")]
	public class InboxRequestTests : IDisposable
	{
		private readonly ProtoSerializer _serializer = new ProtoSerializer();
		private readonly List<object> _sent = new List<object>();
		private int _failuresLeft;

		/// <summary>
		/// xUnit builds a fresh instance per test, so _sent starts empty and _failuresLeft starts
		/// at zero.
		/// </summary>
		public InboxRequestTests()
		{
			Tests.Social.SocialHangar.Start();
			PhotonCloud.OperationHandler = Hangar;
		}

		public void Dispose()
		{
			PhotonCloud.OperationHandler = null;
		}

		private OperationResponse Hangar(PhotonPeer peer, byte code, Dictionary<byte, object> parameters)
		{
			// Only request operations are answered. Anything else, including an unknown route,
			// gets null.
			if (code != OperationCode.REQUEST)
				return null;
			var route = (string)parameters[ParameterCode.REQUEST_ID];
			object answer = null;
			if (route == Routing.GetPersistentMessages)
			{
				_sent.Add(Read((byte[])parameters[ParameterCode.DATA], typeof(GetPersistentMessagesQuery)));
				// A one-envelope page with a fixed payload, so the test can match it on the
				// receiving side.
				answer = new List<ChannelMessageEnvelop> { new ChannelMessageEnvelop { Data = new byte[] { 1, 2 } } };
			}
			else if (route == Routing.Inbox.MarkAsFavorite)
			{
				// Marking has no answer body, so a successful response carries no data.
				_sent.Add(Read((byte[])parameters[ParameterCode.DATA], typeof(MarkAsFavoriteCommand)));
			}
			else
			{
				return null;
			}
			// The decrement happens after the comparison. With _failuresLeft at 1, the first call
			// sees 1 and fails, leaving 0; the next sees 0 and succeeds. From 0 the value only
			// goes negative, so every call succeeds.
			var failed = _failuresLeft-- > 0;
			var response = new OperationResponse { OperationCode = code, ReturnCode = failed ? (short)500 : ErrorCode.OK };
			// Echoing the id and number lets the client match this response to its pending
			// request.
			response[ParameterCode.REQUEST_ID] = parameters[ParameterCode.REQUEST_ID];
			response[ParameterCode.REQUEST_NUMBER] = parameters[ParameterCode.REQUEST_NUMBER];
			object data = failed ? new ErrorMessage(ResponseError.UNKNOWN) : answer;
			if (data != null)
			{
				using (var stream = new MemoryStream())
				{
					_serializer.Serialize(stream, data);
					response[ParameterCode.DATA] = stream.ToArray();
				}
			}
			return response;
		}

		private object Read(byte[] data, Type type)
		{
			using (var stream = new MemoryStream(data))
				return _serializer.Deserialize(stream, null, type);
		}

		[Fact]
		public void InboxPageComesWithItsBounds()
		{
			GetInboxMessages done = null;
			var from = new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc);

			// Limit 20, start id m7, a start date and no end date. The trailing 1 and the nulls
			// are passed unchanged.
			new GetInboxMessages(20, "m7", from, null, sender => done = sender, null, 1, null).Start();
			// Frames run until the callback fires or 200 frames pass.
			EngineLoop.RunUntil(() => done != null, 200);

			var query = (GetPersistentMessagesQuery)_sent[0];
			Assert.Equal(20, query.Limit);
			Assert.Equal("m7", query.FromId);
			// The date is compared in UTC, the kind it was built with.
			Assert.Equal(from, query.FromDate.Value.ToUniversalTime());
			Assert.Null(query.ToDate);
			Assert.Equal(new byte[] { 1, 2 }, new List<ChannelMessageEnvelop>(done.Response)[0].Data);
		}

		[Fact]
		public void FavouritesAreTriedAgainAfterAFailure()
		{
			// One failure makes the first try fail, so a retry must follow.
			_failuresLeft = 1;
			MarkMessagesAsFavorite done = null;

			new MarkMessagesAsFavorite(new List<string> { "m1", "m2" }, sender => done = sender, null, 2, null).Start();
			EngineLoop.RunUntil(() => done != null, 200);

			// Both tries were recorded, the failed one and the retry, and the retry carried the
			// same ids.
			Assert.Equal(2, _sent.Count);
			Assert.Equal(new[] { "m1", "m2" }, ((MarkAsFavoriteCommand)_sent[1]).MessagesIds);
		}
	}
}
