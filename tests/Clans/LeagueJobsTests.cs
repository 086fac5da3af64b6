using System;
using System.Linq;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using GameUI;
using Tests.Offers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The league jobs after the start's login, as example/ starts the game, on the game server
	/// stand-in: the league screen, opened by the hangar's leagues button (Hangar.Leagues), shows the
	/// player's league and division; its friends tab lists the friends' leagues (the clanmates'), its
	/// top tab the legends of the highest division.
	/// </summary>
	[Collection("Network")]
	public class LeagueJobsTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public LeagueJobsTests()
		{
			// The hangar's room joined: the league requests go out through it.
			_start.Until(() => PhotonNetwork.connectionStateDetailed == PeerState.Joined);
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		private static Transform Find(string path)
		{
			GameObject found = GameObject.Find(path);
			return found != null ? found.transform : null;
		}

		[Fact]
		public void LeagueScreenShowsTheLeagueAndDivisionFromTheServer()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Leagues"));
			_start.Until(() => Find("League/Part/My/Main/List") != null && Find("League/Part/My/Main/List").childCount == 3);

			Transform main = Find("League/Part/My/Main");
			string bronze = LeagueLocUtils.GetDivisionName(MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Personal][0], LeagueManager.LeagueType.Personal);
			Assert.Equal(bronze, main.Find("Header/Name").GetComponent<Text>().text);
			Assert.Equal(_start.Host.Server.Player.leagueScores.ToString(), main.Find("Header/Score").GetComponent<Text>().text);
			Assert.True(main.Find("List").GetChild(1).Find("Mine").gameObject.activeSelf);
			Assert.False(main.parent.parent.Find("Top").gameObject.activeSelf);
		}

		[Fact]
		public void TopTabListsTheLegends()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Leagues"));
			_start.Until(() => Find("League/Part/Tabs/TabTop(Clone)") != null && Find("League/Part/Tabs/TabTop(Clone)").GetComponent<Button>().interactable);

			Assert.True(MenuStart.Press("League.TopTab"));
			_start.Until(() => Find("League/Part/Top/Main/List") != null && Find("League/Part/Top/Main/List").childCount == 2);

			Transform list = Find("League/Part/Top/Main/List");
			Assert.Equal(new[] { "Titan", "Nova" }, new[] { list.GetChild(0), list.GetChild(1) }.Select(row => row.Find("Name").GetComponent<Text>().text));
			Assert.Equal("3", list.GetChild(0).Find("Trophies/Amount").GetComponent<Text>().text);
			Assert.False(list.GetChild(1).Find("Trophies").gameObject.activeSelf);
			Assert.Null(Find("League/Part/Top/Error"));

			// Back on the My tab, its list is set again: its rows are RectTransforms, as Unity's UI objects are.
			string exception = null;
			Application.LogCallback record = (message, stack, type) => exception = type == LogType.Exception ? message : exception;
			Application.logMessageReceived += record;
			Assert.True(MenuStart.Press("League.MyTab"));
			_start.WaitFor(() => exception != null);
			Application.logMessageReceived -= record;
			Assert.Null(exception);
			Assert.Equal(3, Find("League/Part/My/Main/List").childCount);
		}

		[Fact]
		public void FriendsTabListsTheFriendsLeagues()
		{
			bool created = false;
			MenuContext.ZenjectContainer.Resolve<ClanService>().CreateClan(new CreateClanCommand { ClanName = "Iron", ClanAbbreviation = "IRN", CountryFlag = "FR" }, () => created = true, null);
			_start.Until(() => created);
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Leagues"));
			_start.Until(() => Find("League/Part/Tabs/TabFriends(Clone)") != null && Find("League/Part/Tabs/TabFriends(Clone)").GetComponent<Button>().interactable);

			Assert.True(MenuStart.Press("League.FriendsTab"));
			_start.Until(() => Find("League/Part/Friends/Main/List") != null && Find("League/Part/Friends/Main/List").childCount == 2);

			Transform list = Find("League/Part/Friends/Main/List");
			Assert.Equal(new[] { "Hawk", "Vega" }, new[] { list.GetChild(0), list.GetChild(1) }.Select(row => row.Find("Name").GetComponent<Text>().text));
			Assert.Equal(new[] { "SILVER", "GOLD" }, new[] { list.GetChild(0), list.GetChild(1) }.Select(row => row.Find("Icon").GetComponent<Image>().sprite.name));
			Assert.False(Find("League/Part/My") != null);
		}
	}
}
