using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// Asks for the scoreboard entries of these players.
	/// </summary>
	[ProtoContract]
	public class GetPlayersScoreboardCommand
	{
		[ProtoMember(1)]
		public List<string> PlayerIds { get; set; }
	}
}
