/*
 * Carries a list of PlayerInviteToClan entries as repeated protobuf field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	[ProtoContract]
	public class GetPlayerInvitesToClanResponse
	{
		[ProtoMember(1)]
		public System.Collections.Generic.List<PlayerInviteToClan> Invites { get; set; }
	}
}
