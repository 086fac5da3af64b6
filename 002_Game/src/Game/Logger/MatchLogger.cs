using System;
using BattleMechs.Client;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Battle.Event;
using Game.Mail;
using Game.Match;

namespace Game.Logger
{
	/// <summary>
	/// Logs the current match (info): a match that starts gets a fresh info; a match that ends with a
	/// result submits its battle to the server, whose answer (or error) the info keeps and announces
	/// for the post-combat screen. Each new info, or none after Clear, is announced by loggerChanged
	/// and by a LoggerChangedMailMessage.
	/// </summary>
	public static class MatchLogger
	{
		public static MatchInfo info { get; private set; }

		public static event Action<IMatchInfo> loggerChanged;

		/// <summary>
		/// A new match: its battle id (the network match's id), its type and the player's team.
		/// </summary>
		public static void StartMatch(string battleId, MatchType matchType, int playerTeamIndex)
		{
			info = new MatchInfo { battleId = battleId, MatchType = matchType, playerTeamId = playerTeamIndex.ToString() };
			if (global::Player.id != null)
			{
				info.actorsNames[global::Player.id] = global::Player.name;
			}
			Changed();
		}

		/// <summary>
		/// Submits the finished match's battle; the server's result goes to the info with the match's
		/// outcome. A match with no battle id has nothing to submit.
		/// </summary>
		public static void SubmitResult(MatchState finishState)
		{
			var current = info;
			if (current == null || string.IsNullOrEmpty(current.battleId))
			{
				return;
			}

			RestApiClient.BattleResource.TerritoryControlSubmit(new BattleLog { id = current.battleId },
				result => current.SetResult(result, new BattleResultInfo { Result = ToBattleResult(finishState), leagueResult = result.League }),
				(status, code, message) => current.SetError());
		}

		/// <summary>
		/// Forgets the last match.
		/// </summary>
		public static void Clear()
		{
			info = null;
			Changed();
		}

		private static BattleResult ToBattleResult(MatchState finishState)
		{
			switch (finishState)
			{
				case MatchState.Victory:
					return BattleResult.Victory;
				case MatchState.Draw:
					return BattleResult.Draw;
				default:
					return BattleResult.Defeat;
			}
		}

		private static void Changed()
		{
			if (loggerChanged != null)
			{
				loggerChanged(info);
			}
			MailMessenger.AddMessageToInbox(new LoggerChangedMailMessage(info));
		}
	}
}
