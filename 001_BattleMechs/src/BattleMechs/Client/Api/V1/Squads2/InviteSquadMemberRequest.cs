/*
 * Protobuf request naming a player, a squad and a Relation value; all three fields are marked
 * required.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class InviteSquadMemberRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public string PlayerId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public string SquadId { get; set; }

		[ProtoMember(3, IsRequired = true)]
		public Relation Relation { get; set; }
	}
}
