using System.Linq;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using GameUI;
using Tests.Core;
using Tests.Social;
using UnityEngine;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The league data against the game server stand-in: the player's division read from the
	/// server, as the league tab reads it, is the one the league list marks.
	/// </summary>
	[Collection("Network")]
	public class LeagueOnServerTests : System.IDisposable
	{
		private readonly GameServer.Server _server = new GameServer.Server(GameServer.Server.DefaultDataFolder);

		public LeagueOnServerTests()
		{
			SocialHangar.Start();
			GameResources.Use();
			_server.Start(0);
			MenuContext.LeagueManager = new LeagueManager();
		}

		public void Dispose()
		{
			MenuContext.LeagueManager = null;
			_server.Dispose();
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void LeagueShowsThePlayersDivisionFromTheServer()
		{
			DivisionsConfig divisions = null;
			DivisionScoreboard board = null;
			MenuContext.LeagueManager.GetDivisions(d => divisions = d, null);
			EngineLoop.RunUntil(() => divisions != null, 300);
			MenuContext.LeagueManager.GetCurrentDivisionScoreboard(b => board = b, null);
			EngineLoop.RunUntil(() => board != null, 300);

			ScoreboardEntry mine = MenuContext.LeagueManager.FindPlayerInScoreboard(_server.Player.id, board);
			Assert.Equal(LeagueManager.PlayerSeasonState.Normal, MenuContext.LeagueManager.GetSeasonState(mine));
			Assert.Equal(_server.Player.leagueScores, mine.Scores);

			PersonalLeagueListPopup popup = PersonalLeagueListPopup.Create(MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Personal], mine);
			var marked = popup.transform.Find("List").Cast<Transform>().Where(row => row.gameObject.activeSelf && row.Find("Current").gameObject.activeSelf).ToList();
			Assert.Equal(LeagueLocUtils.GetDivisionName(mine.Division, LeagueManager.LeagueType.Personal), Assert.Single(marked).GetComponentInChildren<UnityEngine.UI.Text>().text);
		}
	}
}
