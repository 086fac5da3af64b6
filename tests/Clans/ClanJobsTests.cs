using System;
using System.Collections.Generic;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Communication;
using Game.Core;
using GameUI;
using Tests.Offers;
using UI_2._0.Specials.Clan;
using UnityEngine;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The clan jobs after the start's login, as example/ starts the game, on the game server
	/// stand-in: the clan list searched and a clan asked to join; in a founded clan, its members
	/// promoted and removed, its name and country changed at their price, its chat used.
	/// </summary>
	[Collection("Network")]
	public class ClanJobsTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public ClanJobsTests()
		{
			// The hangar's room joined: the clan requests go out through it.
			_start.Until(() => PhotonNetwork.connectionStateDetailed == PeerState.Joined && ClanController.ClanSettings != null);
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		private MyClan FoundClan()
		{
			bool created = false;
			MenuContext.ZenjectContainer.Resolve<ClanService>().CreateClan(new CreateClanCommand { ClanName = "Iron", ClanAbbreviation = "IRN", CountryFlag = "FR" }, () => created = true, null);
			_start.Until(() => created);
			return MenuContext.ClanController.MyClanInstance;
		}

		private MyClan Reloaded()
		{
			bool reloaded = false;
			MenuContext.ClanController.UpdateMyClanDetails(() => reloaded = true);
			_start.Until(() => reloaded);
			return MenuContext.ClanController.MyClanInstance;
		}

		[Fact]
		public void ClanListIsSearchedAndAClanJoined()
		{
			List<Clan> found = null;
			MenuContext.ClanController.GetClanList(0, 99, "iron", null, clans => found = clans, null);
			_start.Until(() => found != null);
			Assert.Equal(new[] { "Iron Wolves" }, found.ConvertAll(c => c.Name));

			new ClanInfo(found[0]).SendJoinRequest("SearchResult", null);
			_start.Until(() => MenuContext.ClanController.MyInvitesAndRequests != null && MenuContext.ClanController.MyInvitesAndRequests.Count == 1);
			Assert.Equal(found[0].Id, MenuContext.ClanController.MyInvitesAndRequests[0].ClanTarget.Id);
			Assert.Equal(InviteRequestType.Request, MenuContext.ClanController.MyInvitesAndRequests[0].Type);
		}

		[Fact]
		public void MembersAreListedOnePromotedAndOneRemoved()
		{
			MyClan clan = FoundClan();
			Assert.Equal(new[] { "Hawk", "Vega" }, clan.Participants.FindAll(p => p.Player.Id != Player.id).ConvertAll(p => p.Player.Name));

			bool promoted = false;
			clan.UpdateClanMemberRole("pilot-2", ClanRole.Officer, () => promoted = true, null);
			clan.KickFromClan("pilot-3", null);
			_start.Until(() => promoted && !clan.IsPlayerClanMember("pilot-3"));

			clan = Reloaded();
			Assert.Equal(ClanRole.Officer, clan.GetClanMemberById("pilot-2").Role);
			Assert.False(clan.IsPlayerClanMember("pilot-3"));
		}

		[Fact]
		public void NameAndCountryAreChangedAtTheirPrice()
		{
			MyClan clan = FoundClan();
			long hard = MenuContext.Wallet.Get(global::Price.CurrencyType.HARD);

			bool renamed = false;
			var rename = new ChangeClanPropertiesCommand { NewName = StringProperty.With("Steel") };
			clan.ChangeClanProperties(rename, () => renamed = true, null, true);
			_start.Until(() => renamed);
			Assert.Equal(hard - ClanController.ClanSettings.ChangeNamePrice.Hard, MenuContext.Wallet.Get(global::Price.CurrencyType.HARD));

			// The country, in the game's own country popup.
			ChangeClanCountryPopup.Create();
			EngineLoop.RunFrame();
			var popup = UnityEngine.Object.FindObjectOfType<ChangeClanCountryPopup>();
			popup.OnCountrySelected(Resources.Load<FlagIconCollection>("UI/Clans/FlagIcons").GetIconInfo("DE"));
			Assert.True(MenuStart.Press("ChangeClanCountryPopup.Change"));
			_start.Until(() => popup == null);

			Assert.Equal(0, MenuContext.Wallet.Get(global::Price.CurrencyType.HARD));
			clan = Reloaded();
			Assert.Equal("Steel", clan.Name);
			Assert.Equal("DE", clan.CountryFlag);
		}

		[Fact]
		public void ChatSendsAMessageAndListsIt()
		{
			MyClan clan = FoundClan();
			PublishMessageRequest published = null;
			new PublishMessageRequest(new ClanChannel(clan.Id), "hello", r => published = r, null, 3).Start();
			_start.Until(() => published != null);

			GetClanChatMessagesRequest history = null;
			new GetClanChatMessagesRequest(clan.Id, 20, null, r => history = r).Start();
			_start.Until(() => history != null);
			Assert.Equal(new[] { "hello" }, history.Result.ConvertAll(m => m.Text));
		}
	}
}
