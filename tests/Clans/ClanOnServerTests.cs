using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Communication;
using Game.Core;
using Tests.Social;
using UnityEngine;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The clan jobs against the game server stand-in (its hangar routes): a clan is founded with a
	/// name and a country, its country changed at its price, and its chat sends and lists a message;
	/// the clan list is searched and a clan asked to join.
	/// </summary>
	[Collection("Network")]
	public class ClanOnServerTests : System.IDisposable
	{
		private readonly GameServer.Server _server = new GameServer.Server(GameServer.Server.DefaultDataFolder);
		private readonly ClanController _controller = new ClanController();

		public ClanOnServerTests()
		{
			SocialHangar.Start();
			_server.Start(0);
			_controller.Begin();
			_controller.FetchSettings();
			EngineLoop.RunUntil(() => ApplicationContext.HangarClient.Connected && ClanController.ClanSettings != null && ClanController.ClanSettings.Validation != null, 300);
		}

		public void Dispose()
		{
			_controller.End();
			_server.Dispose();
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
		}

		private static void Wait(System.Func<bool> done)
		{
			Assert.True(EngineLoop.RunUntil(done, 300));
		}

		[Fact]
		public void ClanIsFoundedItsCountryChangedAndItsChatListsAMessage()
		{
			var service = new ClanService();
			bool created = false;
			service.CreateClan(new CreateClanCommand { ClanName = "Iron", ClanAbbreviation = "IR", CountryFlag = "FR" }, () => created = true, null);
			Wait(() => created);
			Assert.Equal("Iron", service.GetClanInfo.Name);
			Assert.Equal("FR", service.GetClanInfo.CountryFlag);

			bool changed = false;
			service.GetClanInfo.ChangeClanProperties(new ChangeClanPropertiesCommand { CountryFlag = "DE" }, () => changed = true, null, true);
			Wait(() => changed);
			bool reloaded = false;
			_controller.UpdateMyClanDetails(() => reloaded = true);
			Wait(() => reloaded);
			Assert.Equal("DE", service.GetClanInfo.CountryFlag);

			PublishMessageRequest published = null;
			new PublishMessageRequest(new ClanChannel(service.GetClanInfo.Id), "hello", r => published = r, null, 3).Start();
			Wait(() => published != null);
			GetClanChatMessagesRequest history = null;
			new GetClanChatMessagesRequest(service.GetClanInfo.Id, 20, null, r => history = r).Start();
			Wait(() => history != null);
			Assert.Equal(new[] { "hello" }, history.Result.ConvertAll(m => m.Text));
		}

		[Fact]
		public void ClanListIsSearchedAndAClanJoined()
		{
			List<Clan> found = null;
			_controller.GetClanList(0, 99, "iron", null, clans => found = clans, null);
			Wait(() => found != null);
			Assert.Equal(new[] { "Iron Wolves" }, found.ConvertAll(c => c.Name));

			bool asked = false;
			new ClanInfo(found[0]).SendJoinRequest("SearchResult", () => asked = true);
			Wait(() => asked && _controller.MyInvitesAndRequests.Count == 1);
			Assert.Equal(found[0].Id, _controller.MyInvitesAndRequests[0].ClanTarget.Id);
			Assert.Equal(InviteRequestType.Request, _controller.MyInvitesAndRequests[0].Type);
		}
	}
}
