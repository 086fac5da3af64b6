// Stands in for the game server's league handlers: the divisions of the season, the player's division with its rivals, and other players' standings.
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Leagues;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;

namespace GameServer
{
	/// <summary>
	/// The season's divisions, and the player's division by his league score, ranked with two rivals;
	/// the standings of the other pilots the server knows (those who join a founded clan).
	/// </summary>
	internal sealed partial class Routes
	{
		private readonly DivisionsConfig _divisions = new DivisionsConfig
		{
			PersonalDivisions = new List<DivisionInfo>
			{
				new DivisionInfo { League = "BRONZE", Number = 1, ScoresStart = 0, ScoresEnd = 999 },
				new DivisionInfo { League = "SILVER", Number = 1, ScoresStart = 1000, ScoresEnd = 1999 },
				new DivisionInfo { League = "GOLD", Number = 1, ScoresStart = 2000, ScoresEnd = 2999 },
				new DivisionInfo { League = "CHAMPION", Number = 1, ScoresStart = 3000, ScoresEnd = 100000 }
			},
			ClanDivisions = new List<DivisionInfo>
			{
				new DivisionInfo { League = "BRONZE", Number = 1, ScoresStart = 0, ScoresEnd = 9999 },
				new DivisionInfo { League = "SILVER", Number = 1, ScoresStart = 10000, ScoresEnd = 19999 }
			}
		};

		private readonly Dictionary<string, int> _pilotScores = new Dictionary<string, int>
		{
			{ "pilot-2", 1500 },
			{ "pilot-3", 2400 }
		};

		private void AddLeagueRoutes()
		{
			_handlers[Routing.Leagues.GetPlayersScoreboard] = (p, read) => PlayersStandings((GetPlayersScoreboardCommand)read(typeof(GetPlayersScoreboardCommand)));
			_handlers[Routing.Leagues.GetDivisions] = (p, read) => _divisions;
			_handlers[Routing.Leagues.GetCurrentDivisionScoreboard] = (p, read) => CurrentDivision();
		}

		private DivisionScoreboard CurrentDivision()
		{
			int scores = Data.Player.leagueScores;
			DivisionInfo division = _divisions.PersonalDivisions.Find(d => d.ScoresStart <= scores && scores <= d.ScoresEnd);
			int start = division.ScoresStart;
			return new DivisionScoreboard
			{
				Scoreboard = new List<ScoreboardEntry>
				{
					new ScoreboardEntry { Player = new ApiPlayer { Id = "rival-1", Name = "Rival One" }, Scores = start + 150, Division = division },
					new ScoreboardEntry { Player = new ApiPlayer { Id = Data.Player.id, Name = Data.Player.name }, Scores = scores, Division = division },
					new ScoreboardEntry { Player = new ApiPlayer { Id = "rival-2", Name = "Rival Two" }, Scores = start + 20, Division = division }
				}
			};
		}

		/// <summary>
		/// The asked players the server knows (the player and the pilots), each in the division of
		/// his score; the others are left out.
		/// </summary>
		private DivisionScoreboard PlayersStandings(GetPlayersScoreboardCommand command)
		{
			var board = new DivisionScoreboard { Scoreboard = new List<ScoreboardEntry>() };
			foreach (string id in command != null && command.PlayerIds != null ? command.PlayerIds : new List<string>())
			{
				ApiPlayer player = id == Data.Player.id ? new ApiPlayer { Id = id, Name = Data.Player.name } : _pilots.Find(x => x.Id == id);
				if (player == null)
					continue;
				int scores = id == Data.Player.id ? Data.Player.leagueScores : _pilotScores[id];
				board.Scoreboard.Add(new ScoreboardEntry
				{
					Player = player,
					Scores = scores,
					Division = _divisions.PersonalDivisions.Find(d => d.ScoresStart <= scores && scores <= d.ScoresEnd)
				});
			}
			return board;
		}
	}
}
