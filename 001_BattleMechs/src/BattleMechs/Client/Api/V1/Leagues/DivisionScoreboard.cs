using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// Scoreboard may be null when the division has no entries.
	/// </summary>
	[ProtoContract]
	public class DivisionScoreboard
	{
		[ProtoMember(1)]
		public List<ScoreboardEntry> Scoreboard { get; set; }
	}
}
