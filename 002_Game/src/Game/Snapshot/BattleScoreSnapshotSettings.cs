using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using Game.Logger;

namespace Game.Snapshot
{
	/// <summary>
	/// The settings of a battle score snapshot: the logged match, the players' loaded profiles and
	/// the kind of battle.
	/// </summary>
	public class BattleScoreSnapshotSettings : SnapshotSettings
	{
		public enum BattleType
		{
			Common,
			Duel
		}

		public MatchInfo Info;

		public Dictionary<string, PlayerProfile> LoadedProfiles;

		public BattleType Type;
	}
}
