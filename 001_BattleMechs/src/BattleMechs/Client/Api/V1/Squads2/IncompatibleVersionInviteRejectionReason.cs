/*
 * Rejection reason subtype carrying store and build version strings, included as tag 1 under
 * InviteRejectionReason.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class IncompatibleVersionInviteRejectionReason : InviteRejectionReason
	{
		[ProtoMember(1, IsRequired = true)]
		public string Store { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public string BuildVersion { get; set; }
	}
}
