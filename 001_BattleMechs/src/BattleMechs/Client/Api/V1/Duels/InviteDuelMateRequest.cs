using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Invites a player into the inviter's team.
	/// </summary>
	[ProtoContract]
	public class InviteDuelMateRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }

		[ProtoMember(2)]
		public string PlayerId { get; set; }
	}
}
