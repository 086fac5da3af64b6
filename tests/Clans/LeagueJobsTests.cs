using System;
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
	/// stand-in: the league screen, opened as the menu's league button opens it, shows the
	/// player's league and division.
	/// </summary>
	[Collection("Network")]
	public class LeagueJobsTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public LeagueJobsTests()
		{
			// The hangar's room joined: the league requests go out through it.
			RunFramesUntil(() => PhotonNetwork.connectionStateDetailed == PeerState.Joined);
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		private void RunFramesUntil(Func<bool> done)
		{
			_start.WaitFor(done);
			Assert.True(done());
		}

		private static Transform Find(string path)
		{
			GameObject found = GameObject.Find(path);
			return found != null ? found.transform : null;
		}

		[Fact]
		public void LeagueScreenShowsTheLeagueAndDivisionFromTheServer()
		{
			new LeaguesInternalTransition().OnClick();
			RunFramesUntil(() => Find("League/Part/My/Main/List") != null && Find("League/Part/My/Main/List").childCount == 3);

			Transform main = Find("League/Part/My/Main");
			string bronze = LeagueLocUtils.GetDivisionName(MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Personal][0], LeagueManager.LeagueType.Personal);
			Assert.Equal(bronze, main.Find("Header/Name").GetComponent<Text>().text);
			Assert.Equal(_start.Host.Server.Player.leagueScores.ToString(), main.Find("Header/Score").GetComponent<Text>().text);
			Assert.True(main.Find("List").GetChild(1).Find("Mine").gameObject.activeSelf);
			Assert.False(main.parent.parent.Find("Top").gameObject.activeSelf);
		}
	}
}
