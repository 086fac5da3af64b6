/*
 * Carries a list of InviteToClan entries as repeated protobuf field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class GetClanInvitesOfMembershipResponse
	{
		[ProtoMember(1)]
		public System.Collections.Generic.List<InviteToClan> Invites { get; set; }
	}
}
