/*
 * Feeds LeagueManager divisions and scoreboards through HangarRoutes and checks ranking, season
 * state, next division, caching and the division-change reward. Fetch turns a callback-style
 * request into a return value by running the engine loop until the success callback fires. The
 * constructor answers the divisions route for every test; each scoreboard test sets its own
 * scoreboard answer.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.battle.League;
using UnityEngine;
using Xunit;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;

namespace Tests.Social
{
	/// <summary>
	/// The league manager reads divisions and scoreboards from the hangar (leagues/ routes) and
	/// tells where the player stands in the season.
	/// </summary>
	[Collection("Network")]
	public class LeagueManagerTests : System.IDisposable
	{
		/// <summary>
		/// Bronze covers scores 0 to 99 and Silver 100 to 199 in the personal list; Silver is last,
		/// so NextDivision(Silver) gives null.
		/// </summary>
		private static readonly DivisionInfo Bronze = new DivisionInfo { League = "BRONZE", Number = 1, ScoresStart = 0, ScoresEnd = 99 };
		private static readonly DivisionInfo Silver = new DivisionInfo { League = "SILVER", Number = 1, ScoresStart = 100, ScoresEnd = 199 };
		private readonly HangarRoutes _hangar = new HangarRoutes();

		public LeagueManagerTests()
		{
			// Clan divisions sit in their own list, so a Personal lookup does not reach the "CLAN"
			// entry.
			_hangar.Answers[Routing.Leagues.GetDivisions] = new DivisionsConfig
			{
				PersonalDivisions = new List<DivisionInfo> { Bronze, Silver },
				ClanDivisions = new List<DivisionInfo> { new DivisionInfo { League = "CLAN" } }
			};
		}

		public void Dispose()
		{
			_hangar.Dispose();
		}

		private static ScoreboardEntry Entry(string id, int scores, DivisionInfo division)
		{
			return new ScoreboardEntry { Player = new ApiPlayer { Id = id }, Scores = scores, Division = division };
		}

		/// <summary>
		/// Returns null if no answer arrives within the limit; the Holder returned by the request
		/// is not used. T is a class so that null can mean "not answered yet".
		/// </summary>
		private T Fetch<T>(System.Func<System.Action<T>, Game.Core.Holder> request) where T : class
		{
			T answer = null;
			request(a => answer = a);
			EngineLoop.RunUntil(() => answer != null, 300);
			return answer;
		}

		[Fact]
		public void DivisionBoardIsRankedByScoreAndTellsThePlayersChallenge()
		{
			var me = Entry("me", 90, Bronze);
			// The player has 90 scores in Bronze and a pending change to Silver in 3 games, which
			// the test expects to read as ChallengeIncrease.
			me.ChangeDivision = new ChangeDivisionAction { TargetDivision = Silver, GamesToChange = 3 };
			_hangar.Answers[Routing.Leagues.GetCurrentDivisionScoreboard] = new DivisionScoreboard
			{
				Scoreboard = new List<ScoreboardEntry> { Entry("a", 10, Bronze), me, Entry("b", 50, Bronze) }
			};
			var league = new LeagueManager();

			// The divisions are loaded into the manager before NextDivision is asked below.
			Assert.NotNull(Fetch<DivisionsConfig>(ok => league.GetDivisions(ok, null)));
			DivisionScoreboard board = Fetch<DivisionScoreboard>(ok => league.GetCurrentDivisionScoreboard(ok, null));

			// Served in the order 10, 90, 50, the board comes back as 90, 50, 10: ranked by score,
			// highest first.
			Assert.Equal(new[] { "me", "b", "a" }, board.Scoreboard.ConvertAll(e => e.Player.Id));
			ScoreboardEntry mine = league.FindPlayerInScoreboard("me", board);
			Assert.Equal(LeagueManager.PlayerSeasonState.ChallengeIncrease, league.GetSeasonState(mine));
			Assert.Equal("SILVER", league.NextDivision(Bronze, LeagueManager.LeagueType.Personal).League);
			Assert.Null(league.NextDivision(Silver, LeagueManager.LeagueType.Personal));
		}

		[Fact]
		public void BoardIsAskedOnceWhileCached()
		{
			_hangar.Answers[Routing.Leagues.GetCurrentDivisionScoreboard] = new DivisionScoreboard { Scoreboard = new List<ScoreboardEntry> { Entry("me", 5, null) } };
			var league = new LeagueManager();

			DivisionScoreboard first = Fetch<DivisionScoreboard>(ok => league.GetCurrentDivisionScoreboard(ok, null));
			DivisionScoreboard second = Fetch<DivisionScoreboard>(ok => league.GetCurrentDivisionScoreboard(ok, null));

			// The second request returns the same object and the route was hit once, so the board
			// is served from the cache.
			Assert.Same(first, second);
			Assert.Equal(1, _hangar.Count(Routing.Leagues.GetCurrentDivisionScoreboard));
			// A player without a division still qualifies.
			Assert.Equal(LeagueManager.PlayerSeasonState.Qualification, league.GetSeasonState(league.FindPlayerInScoreboard("me", first)));
		}

		[Fact]
		public void OnlyARiseToANewDivisionEarnsItsReward()
		{
			var league = new LeagueManager();
			// A rise from Bronze to Silver with 120 scores; the 120 is expected to become
			// PlayerScore.
			var up = new LeagueResultMessage { Transition = new TransitionMessage { From = new TransitionEntryMessage { Division = Bronze }, To = new TransitionEntryMessage { Division = Silver, Scores = 120 } } };
			var down = new LeagueResultMessage { Transition = new TransitionMessage { From = new TransitionEntryMessage { Division = Silver }, To = new TransitionEntryMessage { Division = Bronze } } };

			// A drop to a lower division earns no reward.
			Assert.False(league.CheckTransitionToNewDivision(down));
			Assert.True(league.CheckTransitionToNewDivision(up));
			Assert.Equal(120, league.PlayerScore);
			league.RegisterRewardForDivisionChange(Silver);
			// Once the reward for Silver is registered, the same rise no longer counts.
			Assert.False(league.CheckTransitionToNewDivision(up));
		}

		[Fact]
		public void DroppingOutOfTheDivisionsEarnsNoRewardAndAResultWithoutTransitionKeepsTheScore()
		{
			var league = new LeagueManager();
			league.RegisterRewardForDivisionChange(Bronze);
			// The destination has no division at all: the player left the divisions.
			var outOfDivisions = new LeagueResultMessage { Transition = new TransitionMessage { From = new TransitionEntryMessage { Division = Silver }, To = new TransitionEntryMessage() } };

			Assert.False(league.CheckTransitionToNewDivision(outOfDivisions));
			// A result with no Transition changes nothing, so PlayerScore stays at
			// Player.leagueScore.
			Assert.False(league.CheckTransitionToNewDivision(new LeagueResultMessage()));
			Assert.Equal(Player.leagueScore, league.PlayerScore);
		}
	}
}
