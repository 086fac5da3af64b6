/*
 * Protobuf request carrying a squad id, an int level and a game id, all three marked required.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class RejoinSquadAfterBattleRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public int Level { get; set; }

		[ProtoMember(3, IsRequired = true)]
		public string GameId { get; set; }
	}
}
