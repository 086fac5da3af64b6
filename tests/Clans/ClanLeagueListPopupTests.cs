using System;
using System.Linq;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using Tests.Offers;
using UI_2._0.Specials.Clan.ClanLeagues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The clan league on the clan screen of a founded clan, as example/ starts the game, on the game
	/// server stand-in: the clan's league state, whose button opens the clan league list (the clan
	/// divisions the server set, a row each; its close button closes it), and the clan list's league
	/// choice, which lists the clans of the league picked.
	/// </summary>
	[Collection("Network")]
	public class ClanLeagueListPopupTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public ClanLeagueListPopupTests()
		{
			_start.Until(() => PhotonNetwork.connectionStateDetailed == PeerState.Joined && ClanController.ClanSettings != null);
			bool created = false;
			MenuContext.ZenjectContainer.Resolve<ClanService>().CreateClan(new CreateClanCommand { ClanName = "Iron", ClanAbbreviation = "IRN", CountryFlag = "FR" }, () => created = true, null);
			_start.Until(() => created);
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Clans"));
			_start.Until(() => GameObject.Find("MyClanLeft(Clone)/LeagueState/Normal") != null);
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		private static string TextOf(string path)
		{
			GameObject found = GameObject.Find(path);
			return found == null ? null : found.GetComponent<Text>().text;
		}

		private static string Division(string key)
		{
			return Game.Localization.Localization.GetText("clan/league/" + key, true);
		}

		[Fact]
		public void LeagueStateOpensTheClanLeagueList()
		{
			Assert.Equal(Division("bronze1"), TextOf("LeagueState/Normal/CurrentName"));
			Assert.Equal(Division("silver1"), TextOf("LeagueState/Normal/NextName"));

			Assert.True(MenuStart.Press("Clan.LeagueState"));
			ClanLeagueListPopup popup = UnityEngine.Object.FindObjectOfType<ClanLeagueListPopup>();
			EngineLoop.RunFrame();
			var rows = popup.transform.Find("List").Cast<Transform>().Where(row => row.gameObject.activeSelf);
			Assert.Equal(new[] { Division("bronze1"), Division("silver1") }, rows.Select(row => row.GetComponentInChildren<Text>().text));

			Assert.True(MenuStart.Press("ClanLeagueListPopup.Close"));
			EngineLoop.RunFrames(3);
			Assert.True(popup == null);
		}

		[Fact]
		public void ClanListPicksAnotherLeague()
		{
			Assert.True(MenuStart.Press("Clan.RatingTab"));
			_start.Until(() => TextOf("ClanList(Clone)/#dataGroup/#item0/Name") == "Steel Rain");
			Assert.Equal(Division("bronze1"), TextOf("ClanList(Clone)/League/Name"));

			Assert.True(MenuStart.Press("Clan.League"));
			Assert.True(MenuStart.Press("SelectLeaguePopup.First"));
			Assert.True(MenuStart.Press("SelectLeaguePopup.Ok"));
			_start.Until(() => TextOf("ClanList(Clone)/#dataGroup/#item0/Name") == "Iron Wolves");
			Assert.Equal(Division("silver1"), TextOf("ClanList(Clone)/League/Name"));
			Assert.Null(GameObject.Find("ClanList(Clone)/#dataGroup/#item1"));
		}
	}
}
