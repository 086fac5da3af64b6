/*
 * MenuStart runs the game's start and login; the constructor waits until the hangar's Photon room
 * is joined and clan settings are loaded, and Dispose shuts the start down. Helpers found a clan
 * through ClanService and wait for its callback, reload the player's clan details, open the clan
 * screen through the hangar's clan button and wait for a panel, and read a UI Text by path. Tests
 * drive the screen through test path keys with Press, PressWhenShown and input steps, wait with
 * Until for the controller's state to change, and check on a reload what the clan now holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
	/// stand-in, through the clan screen: the clan list searched and a clan asked to join; in a
	/// founded clan, its members promoted and removed, its name and country changed at their price,
	/// its slogan edited, its menu shown and the clan disbanded from it; its chat used (the chat's view is not in the clan screen, so through its requests).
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
			// The founded clan is Iron with the tag IRN and flag FR; the tag appears as [IRN] in
			// member names below.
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

		/// <summary>
		/// The clan screen, opened by the hangar's clan button, once its panels are shown.
		/// </summary>
		private void OpenClanScreen(string panel)
		{
			// The step's result must end with passed, otherwise the test fails here.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Clans"));
			_start.Until(() => GameObject.Find("Clan/Part/View/" + panel) != null);
		}

		private static string TextOf(string path)
		{
			// GameObject.Find returns null for a missing path, so a missing object fails with an
			// exception rather than a wrong text.
			return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
		}

		[Fact]
		public void ClanListIsSearchedAndAClanJoined()
		{
			OpenClanScreen("ClanList(Clone)");
			_start.Host.RunStep("AddTextToInputField testPathKey=Clan.SearchInput inputValue=iron");
			Assert.True(MenuStart.Press("Clan.Search"));
			// Searching for iron must find exactly one clan, Iron Wolves.
			_start.Until(() => GameObject.Find("#searchResultDataGroup/#item0") != null);
			Assert.Equal("Iron Wolves", TextOf("#searchResultDataGroup/#item0/Name"));
			Assert.Null(GameObject.Find("#searchResultDataGroup/#item1"));

			Assert.True(MenuStart.Press("Clan.FirstFound"));
			_start.PressWhenShown("ClanBasePopup.Join");
			_start.Until(() => MenuContext.ClanController.MyInvitesAndRequests.Count == 1);
			Assert.Equal(101, MenuContext.ClanController.MyInvitesAndRequests[0].ClanTarget.Id);
			// Joining creates one entry of type Request, not Invite, aimed at the clan that was
			// found.
			Assert.Equal(InviteRequestType.Request, MenuContext.ClanController.MyInvitesAndRequests[0].Type);

			// The requests tab lists it, under its header.
			Assert.True(MenuStart.Press("Clan.RequestsTab"));
			_start.Until(() => GameObject.Find("InviteRequestList(Clone)/List/Row1") != null);
			Assert.Equal("Iron Wolves", TextOf("InviteRequestList(Clone)/List/Row1/Content/Name/Text"));
		}

		[Fact]
		public void MembersAreListedOnePromotedAndOneRemoved()
		{
			FoundClan();
			OpenClanScreen("MemberList(Clone)/List/Row2");
			// Rows 0 to 2 hold the player and two members, each name prefixed with the clan tag.
			Assert.Equal(new[] { "[IRN] " + Player.name, "[IRN] Hawk", "[IRN] Vega" }, new[] { 0, 1, 2 }.Select(i => TextOf("MemberList(Clone)/List/Row" + i + "/Content/Name")));

			Assert.True(MenuStart.Press("Clan.SecondMember"));
			_start.PressWhenShown("ClanPlayerBasePopup.Promote");
			// Until checks the controller's local copy; the reload below checks that the change
			// held.
			_start.Until(() => MenuContext.ClanController.MyClanInstance.GetClanMemberById("pilot-2").Role == ClanRole.Officer);
			Assert.True(MenuStart.Press("Clan.ThirdMember"));
			_start.PressWhenShown("ClanPlayerBasePopup.Remove");
			_start.Until(() => !MenuContext.ClanController.MyClanInstance.IsPlayerClanMember("pilot-3"));

			MyClan clan = Reloaded();
			Assert.Equal(ClanRole.Officer, clan.GetClanMemberById("pilot-2").Role);
			Assert.False(clan.IsPlayerClanMember("pilot-3"));
		}

		[Fact]
		public void NameAndCountryAreChangedAtTheirPrice()
		{
			FoundClan();
			// The hard currency balance before any change, used to check the rename's price.
			long hard = MenuContext.Wallet.Get(global::Price.CurrencyType.HARD);
			OpenClanScreen("MyClanLeft(Clone)");

			Assert.True(MenuStart.Press("Clan.EditName"));
			_start.Until(() => UnityEngine.Object.FindObjectOfType<CreateClanPopup>() != null);
			_start.Host.RunStep("AddTextToInputField testPathKey=CreateClanPopup.Name inputValue=Steel");
			_start.PressWhenShown("CreateClanPopup.Rename");
			_start.Until(() => MenuContext.ClanController.MyClanInstance.Name == "Steel");
			Assert.Equal(hard - ClanController.ClanSettings.ChangeNamePrice.Hard, MenuContext.Wallet.Get(global::Price.CurrencyType.HARD));

			// The country, chosen in the game's own country popup.
			Assert.True(MenuStart.Press("Clan.ChangeCountry"));
			_start.Until(() => UnityEngine.Object.FindObjectOfType<ChangeClanCountryPopup>() != null);
			var popup = UnityEngine.Object.FindObjectOfType<ChangeClanCountryPopup>();
			_start.Until(() => popup.GetComponentsInChildren<CountryListItem>().Length == 3);
			// The popup lists three countries; the DE item's toggle is switched on directly.
			System.Array.Find(popup.GetComponentsInChildren<CountryListItem>(), i => i.transform.Find("ShortName").GetComponent<UnityEngine.UI.Text>().text == "DE").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			Assert.True(MenuStart.Press("ChangeClanCountryPopup.Change"));
			_start.Until(() => popup == null);

			// The country change's price takes what was left of the hard currency, leaving 0.
			Assert.Equal(0, MenuContext.Wallet.Get(global::Price.CurrencyType.HARD));
			MyClan clan = Reloaded();
			Assert.Equal("Steel", clan.Name);
			Assert.Equal("DE", clan.CountryFlag);
		}

		[Fact]
		public void SloganIsEditedInItsPopup()
		{
			FoundClan();
			OpenClanScreen("MemberList(Clone)/EditSlogan");
			Assert.True(MenuStart.Press("Clan.EditSlogan"));
			// Kept so the wait below can tell when the popup closes, since a destroyed Unity
			// object compares equal to null.
			EditClanSloganPopup popup = UnityEngine.Object.FindObjectOfType<EditClanSloganPopup>();
			Assert.EndsWith("passed", _start.Host.RunStep("AddTextToInputField testPathKey=EditClanSloganPopup.Slogan inputValue=\"Hold the line\""));
			Assert.True(MenuStart.Press("EditClanSloganPopup.Ok"));
			_start.Until(() => popup == null);
			Assert.Equal("Hold the line", Reloaded().Slogan);
		}

		[Fact]
		public void MenuShowsTheClanAndDisbandsIt()
		{
			FoundClan();
			OpenClanScreen("MyClanLeft(Clone)");
			_start.PressWhenShown("Clan.Menu");
			_start.Until(() => GameObject.Find("ClanMenuPopup(Clone)/Content/ClanListElementSingle(Clone)") != null);
			Assert.Equal("Iron", TextOf("ClanListElementSingle(Clone)/Name"));
			// Members are shown as count over limit: 3 of 30.
			Assert.Equal("3/30", TextOf("ClanListElementSingle(Clone)/Members"));
			Assert.Equal("[IRN] " + Player.name, TextOf("ClanMenuPopup(Clone)/Content/Leader/Info"));

			// The owner's button disbands the clan, once confirmed; the screen turns to the clan list.
			_start.PressWhenShown("ClanMenuPopup.Disband");
			_start.PressWhenShown("UniversalPopup.Disband");
			// Disbanding leaves the player in no clan and turns the screen to the clan list.
			_start.Until(() => !MenuContext.ClanController.IsClanMember && GameObject.Find("Clan/Part/View/ClanList(Clone)") != null);
			Assert.Null(GameObject.Find("ClanMenuPopup(Clone)"));
		}

		[Fact]
		public void ChatSendsAMessageAndListsIt()
		{
			MyClan clan = FoundClan();
			PublishMessageRequest published = null;
			// The message goes through the clan's own channel; the history read back with
			// GetClanChatMessagesRequest must hold only that message.
			new PublishMessageRequest(new ClanChannel(clan.Id), "hello", r => published = r, null, 3).Start();
			_start.Until(() => published != null);

			GetClanChatMessagesRequest history = null;
			new GetClanChatMessagesRequest(clan.Id, 20, null, r => history = r).Start();
			_start.Until(() => history != null);
			Assert.Equal(new[] { "hello" }, history.Result.ConvertAll(m => m.Text));
		}
	}
}
