/*
 * Protobuf request with a required squad id and an optional polymorphic InviteRejectionReason.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class RejectSquadInviteRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }

		[ProtoMember(2, IsRequired = false)]
		public InviteRejectionReason Reason { get; set; }
	}
}
