using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Hands the lead of the player's team to a member of it.
	/// </summary>
	[ProtoContract]
	public class ChangeDuelTeamLeaderRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }

		[ProtoMember(2)]
		public string PlayerId { get; set; }
	}
}
