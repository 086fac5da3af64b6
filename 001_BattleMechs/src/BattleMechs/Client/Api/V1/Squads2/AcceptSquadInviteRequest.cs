/*
 * Protobuf request naming a squad and an int level, both marked required.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class AcceptSquadInviteRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public int Level { get; set; }
	}
}
