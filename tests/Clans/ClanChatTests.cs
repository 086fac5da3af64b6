using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Notifications;
using Game.Core;
using Tests.Social;
using UnityEngine;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// Clan chat: a message is posted to the clan's channel and the clan's history is listed, both
	/// through the hangar (PhotonCloud.OperationHandler answers as it).
	/// </summary>
	[Collection("Network")]
	public class ClanChatTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();

		public void Dispose()
		{
			_hangar.Dispose();
		}

		private static ChannelMessageEnvelop Envelop(TextMessage message)
		{
			using (var stream = new MemoryStream())
			{
				new ProtoSerializer().Serialize(stream, message);
				return new ChannelMessageEnvelop { Data = stream.ToArray() };
			}
		}

		[Fact]
		public void ChatSendsAMessageAndListsIt()
		{
			_hangar.CommandTypes[Routing.PublishChatMessage] = typeof(PublishChatMessageCommand);
			_hangar.Answers[Routing.PublishChatMessage] = new TextMessage { Id = "m2", Text = "hello" };
			PublishMessageRequest published = null;
			new PublishMessageRequest(new ClanChannel(7), "hello", r => published = r, null, 3).Start();
			EngineLoop.RunUntil(() => published != null, 300);

			var command = (PublishChatMessageCommand)_hangar.Sent[Routing.PublishChatMessage];
			Assert.Equal("hello", command.Text);
			Assert.Equal(7, ((ClanChannel)command.Channel).ClanId);
			Assert.Equal("m2", published.Response.Id);

			_hangar.CommandTypes[ClanResource.ClanChatMessagesRoute] = typeof(GetClanChatMessagesQuery);
			_hangar.Answers[ClanResource.ClanChatMessagesRoute] = new List<ChannelMessageEnvelop>
			{
				Envelop(new TextMessage { Id = "m1", Text = "hi" }), Envelop(published.Response)
			};
			GetClanChatMessagesRequest history = null;
			new GetClanChatMessagesRequest(7, 20, "m0", r => history = r).Start();
			EngineLoop.RunUntil(() => history != null, 300);

			var query = (GetClanChatMessagesQuery)_hangar.Sent[ClanResource.ClanChatMessagesRoute];
			Assert.Equal("m0", query.FromId);
			Assert.Equal(20, query.MaxMessagesCount);
			Assert.Equal(new[] { "hi", "hello" }, history.Result.ConvertAll(m => m.Text));
		}

		[Fact]
		public void HistoryOfAChannelIsTheClansChat()
		{
			_hangar.Answers[ClanResource.ClanChatMessagesRoute] = new List<ChannelMessageEnvelop> { Envelop(new TextMessage { Text = "hi" }) };
			GetMessagesRequest history = null;
			new GetMessagesRequest(new ClanChannel(7), 5, null, r => history = r, null, 3).Start();
			EngineLoop.RunUntil(() => history != null, 300);

			Assert.Single(history.Response);
			Assert.Equal(1, _hangar.Count(ClanResource.ClanChatMessagesRoute));
		}
	}
}
