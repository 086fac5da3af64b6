/*
 * Carries a list of ClanRequestsOfMembership entries as repeated protobuf field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class GetClanRequestsOfMembershipResponse
	{
		[ProtoMember(1)]
		public System.Collections.Generic.List<ClanRequestsOfMembership> Requests { get; set; }
	}
}
