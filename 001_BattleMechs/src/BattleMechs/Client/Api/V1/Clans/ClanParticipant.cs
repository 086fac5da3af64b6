/*
 * Pairs a Players.Player message, tag 1, with a string RoleId, tag 2.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class ClanParticipant
	{
		[ProtoMember(1)]
		public Players.Player Player { get; set; }

		[ProtoMember(2)]
		public string RoleId { get; set; }
	}
}
