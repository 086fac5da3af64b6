/*
 * Query whose only field, protobuf tag 1, is a Window value.
 */
using BattleMechs.Client.Api;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	[ProtoContract]
	public class GetPlayerInvitesToClanQuery
	{
		[ProtoMember(1)]
		public Window Window { get; set; }
	}
}
