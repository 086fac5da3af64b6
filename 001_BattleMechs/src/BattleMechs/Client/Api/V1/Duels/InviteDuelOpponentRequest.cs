using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Invites a player to lead the opposing team.
	/// </summary>
	[ProtoContract]
	public class InviteDuelOpponentRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }

		[ProtoMember(2)]
		public string PlayerId { get; set; }
	}
}
