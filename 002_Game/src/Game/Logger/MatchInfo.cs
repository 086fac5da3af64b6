using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Battle;
using Game.Match;

namespace Game.Logger
{
	/// <summary>
	/// What the match logger holds about one match: its battle id, type and the player's team, and,
	/// once the server has answered the submitted battle, its result (matchResult as the server sent
	/// it, battleResult as the client reads it), each announced by its event.
	/// </summary>
	public class MatchInfo : IMatchInfo
	{
		public string battleId;

		public MatchType MatchType;

		public string playerTeamId;

		/// <summary>
		/// The players' names by player id.
		/// </summary>
		public readonly Dictionary<string, string> actorsNames = new Dictionary<string, string>();

		public BattleResultMessage matchResult;

		public BattleResultInfo battleResult;

		/// <summary>
		/// The server's complete result.
		/// </summary>
		public event Action<BattleResultInfo> battleResultRecievedEvent;

		/// <summary>
		/// A result the server has not completed yet.
		/// </summary>
		public event Action<BattleResultInfo> intermediateBattleResultRecievedEvent;

		/// <summary>
		/// The server could not give the result.
		/// </summary>
		public event Action battleResultErrorEvent;

		/// <summary>
		/// Keeps the server's result and announces it, complete or intermediate.
		/// </summary>
		public void SetResult(BattleResultMessage result, BattleResultInfo info)
		{
			matchResult = result;
			battleResult = info;
			var handler = result.complete ? battleResultRecievedEvent : intermediateBattleResultRecievedEvent;
			if (handler != null)
			{
				handler(info);
			}
		}

		public void SetError()
		{
			if (battleResultErrorEvent != null)
			{
				battleResultErrorEvent();
			}
		}
	}
}
