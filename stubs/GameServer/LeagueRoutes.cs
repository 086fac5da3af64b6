// Stands in for the game server's league handlers: the divisions of the season, the player's division with its rivals, the top of the highest division, other players' standings, and the season's end reward as a signed transaction.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;

namespace GameServer
{
	/// <summary>
	/// The season's divisions, and the player's division by his league score, ranked with two rivals;
	/// the standings of the other pilots the server knows (those who join a founded clan). When the
	/// season ends (Server.SeasonMillis from the start), its reward waits for the player as a
	/// transaction the server signed, paid out once when the game registers it; the next season
	/// lasts a week.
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

		private const int SeasonRewardSoft = 500;

		private DateTime _seasonEnd = DateTime.UtcNow.AddMilliseconds(Server.SeasonMillis);
		private Transaction _seasonReward;

		private void AddLeagueRoutes()
		{
			_handlers[Routing.Leagues.GetRewards] = (p, read) => Rewards();
			_handlers["transaction/register"] = (p, read) => Register((RegisterPurchaseMessage)read(typeof(RegisterPurchaseMessage)));
			_handlers[Routing.Leagues.GetPlayersScoreboard] = (p, read) => PlayersStandings((GetPlayersScoreboardCommand)read(typeof(GetPlayersScoreboardCommand)));
			_handlers[Routing.Leagues.GetDivisions] = (p, read) => _divisions;
			_handlers[Routing.Leagues.GetCurrentDivisionScoreboard] = (p, read) => CurrentDivision();
			_handlers[Routing.Leagues.GetTopPlayersScoreboard] = (p, read) => TopDivision();
		}

		/// <summary>
		/// The legends at the top of the highest division: two pilots, the first with legendary trophies.
		/// </summary>
		private DivisionScoreboard TopDivision()
		{
			DivisionInfo top = _divisions.PersonalDivisions[_divisions.PersonalDivisions.Count - 1];
			return new DivisionScoreboard
			{
				Scoreboard = new List<ScoreboardEntry>
				{
					new ScoreboardEntry { Player = new ApiPlayer { Id = "legend-1", Name = "Titan", Level = 30 }, Scores = top.ScoresStart + 900, LegendaryTrophies = 3, Division = top },
					new ScoreboardEntry { Player = new ApiPlayer { Id = "legend-2", Name = "Nova", Level = 28 }, Scores = top.ScoresStart + 400, Division = top }
				}
			};
		}

		/// <summary>
		/// A clan's place in the clan league: its score in the clan division that score falls in.
		/// </summary>
		private ClanLeaguePosition ClanLeague(int scores)
		{
			return new ClanLeaguePosition { Division = _divisions.ClanDivisions.Find(d => d.ScoresStart <= scores && scores <= d.ScoresEnd), Scores = scores };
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
					new ScoreboardEntry { Player = new ApiPlayer { Id = "rival-1", Name = "Rival One", Level = 6 }, Scores = start + 150, Division = division },
					new ScoreboardEntry { Player = new ApiPlayer { Id = Data.Player.id, Name = Data.Player.name, Level = Data.Player.level }, Scores = scores, Division = division },
					new ScoreboardEntry { Player = new ApiPlayer { Id = "rival-2", Name = "Rival Two", Level = 4 }, Scores = start + 20, Division = division }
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
				ApiPlayer player = id == Data.Player.id ? new ApiPlayer { Id = id, Name = Data.Player.name, Level = Data.Player.level } : _pilots.Find(x => x.Id == id);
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

		private LeagueRewardsResponse Rewards()
		{
			if (DateTime.UtcNow >= _seasonEnd)
			{
				_seasonReward = new Transaction { Payload = "season-end:" + _seasonEnd.Ticks + ":soft=" + SeasonRewardSoft, Signature = Guid.NewGuid().ToString("N") };
				_seasonEnd = DateTime.UtcNow.AddDays(7);
			}
			return new LeagueRewardsResponse
			{
				PersonalEndSeasonReward = _seasonReward == null ? null : new LeagueRewardsResponseEntry { RewardTransaction = _seasonReward },
				ClanEndSeasonReward = new List<LeagueRewardsResponseEntry>(),
				ClanChangeDivisionReward = new List<LeagueRewardsResponseEntry>(),
				CurrentSeasonEndAt = _seasonEnd
			};
		}

		/// <summary>
		/// Pays out the season reward the server signed, once; any other receipt is refused.
		/// </summary>
		private object Register(RegisterPurchaseMessage message)
		{
			if (_seasonReward == null || message == null || message.receipt != _seasonReward.Payload || message.signature != _seasonReward.Signature)
				return new ErrorMessage(ResponseError.SIGNATURE_MISMATCH) { error = "No such transaction" };
			_seasonReward = null;
			Data.Player.softMoney += SeasonRewardSoft;
			return new VerifyPurchaseResponse
			{
				softCount = Data.Player.softMoney,
				hardCount = Data.Player.hardMoney,
				rpCount = Data.Player.rpMoney,
				influenceCount = Data.Player.influence,
				ModuleCharge = Data.Player.ModuleCharges,
				deltaSoft = SeasonRewardSoft
			};
		}
	}
}
