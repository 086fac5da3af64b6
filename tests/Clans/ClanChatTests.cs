/*
 * HangarRoutes holds a prepared answer for each route and counts the calls made to it. Envelop
 * serializes a TextMessage with ProtoSerializer into a ChannelMessageEnvelop's Data. The test asks
 * a clan channel for its history, then checks that one message came back through one call to the
 * clan chat route.
 */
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
	/// Clan chat: a channel's history is the clan's chat history, asked through the hangar
	/// (PhotonCloud.OperationHandler answers as it).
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
				// The stream is disposed by the using block after ToArray has copied its bytes.
				return new ChannelMessageEnvelop { Data = stream.ToArray() };
			}
		}

		[Fact]
		public void HistoryOfAChannelIsTheClansChat()
		{
			_hangar.Answers[ClanResource.ClanChatMessagesRoute] = new List<ChannelMessageEnvelop> { Envelop(new TextMessage { Text = "hi" }) };
			GetMessagesRequest history = null;
			// The success callback stores the finished request so the wait below can end; RunUntil
			// gives up after 300 frames.
			new GetMessagesRequest(new ClanChannel(7), 5, null, r => history = r, null, 3).Start();
			EngineLoop.RunUntil(() => history != null, 300);

			Assert.Single(history.Response);
			Assert.Equal(1, _hangar.Count(ClanResource.ClanChatMessagesRoute));
		}
	}
}
