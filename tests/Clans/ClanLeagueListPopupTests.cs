using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using Tests.Core;
using Tests.Social;
using UI_2._0.Specials.Clan.ClanLeagues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The clan league list (the shipped popup) shows the clan divisions the server set, a row each,
	/// and its close button (the UI tests' key) closes it.
	/// </summary>
	[Collection("Network")]
	public class ClanLeagueListPopupTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();

		public ClanLeagueListPopupTests()
		{
			GameResources.Use();
			_hangar.Answers[Routing.Leagues.GetDivisions] = new DivisionsConfig
			{
				PersonalDivisions = new List<DivisionInfo> { new DivisionInfo { League = "BRONZE", Number = 1 } },
				ClanDivisions = new List<DivisionInfo> { new DivisionInfo { League = "SILVER", Number = 2 }, new DivisionInfo { League = "GOLD", Number = 1 } }
			};
			MenuContext.LeagueManager = new LeagueManager();
		}

		public void Dispose()
		{
			MenuContext.LeagueManager = null;
			_hangar.Dispose();
		}

		[Fact]
		public void ListShowsTheClanDivisionsFromTheServer()
		{
			DivisionsConfig divisions = null;
			MenuContext.LeagueManager.GetDivisions(d => divisions = d, null);
			EngineLoop.RunUntil(() => divisions != null, 300);

			ClanLeagueListPopup popup = ClanLeagueListPopup.Create();
			EngineLoop.RunFrame();

			var rows = popup.transform.Find("List").Cast<Transform>().Where(row => row.gameObject.activeSelf).ToList();
			Assert.Equal(new[] { "clan/league/silver2", "clan/league/gold1" }.Select(k => Game.Localization.Localization.GetText(k, true)),
				rows.Select(row => row.GetComponentInChildren<Text>().text));

			Assert.True(Tests.Offers.MenuStart.Press("ClanLeagueListPopup.Close"));
			EngineLoop.RunFrames(3);
			Assert.True(popup == null);
		}
	}
}
