using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// A duel as the server holds it: the chosen preferences, the maps each mode allows and its two
	/// teams.
	/// </summary>
	[ProtoContract]
	public class Duel
	{
		[ProtoMember(1)]
		public DuelPreferences DuelPreferences { get; set; }

		[ProtoMember(2)]
		public DuelLocationConfig LocationConfig { get; set; }

		/// <summary>
		/// The team of the duel's maker; its leader is the duel master.
		/// </summary>
		[ProtoMember(3)]
		public DuelTeam Team1 { get; set; }

		/// <summary>
		/// The opposing team, led by the invited opponent.
		/// </summary>
		[ProtoMember(4)]
		public DuelTeam Team2 { get; set; }

		/// <summary>
		/// Made by the game's admins for two teams, not by a player (DuelScreenPart tells a
		/// leader who loses the lead of such a duel).
		/// </summary>
		[ProtoMember(5)]
		public bool IsMadeByAdmin { get; set; }

		/// <summary>
		/// The maps a duel may be played on in one game mode.
		/// </summary>
		[ProtoContract]
		public class DuelGameModeLocations
		{
			[ProtoMember(1)]
			public Matchmaking2.GameMode GameMode { get; set; }

			[ProtoMember(2)]
			public List<string> Location { get; set; }
		}

		[ProtoContract]
		public class DuelLocationConfig
		{
			[ProtoMember(1)]
			public List<DuelGameModeLocations> GameModeLocations { get; set; }
		}

		public enum DuelPreferencesType {}
	}
}
