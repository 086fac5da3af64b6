/*
 * Protobuf request with a required squad id and a required player id, in fields 1 and 2.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class CancelSquadInviteRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public string PlayerId { get; set; }
	}
}
