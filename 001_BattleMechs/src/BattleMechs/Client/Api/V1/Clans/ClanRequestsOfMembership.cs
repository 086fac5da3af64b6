using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A player's request to join the clan, seen from the clan's side.
	/// </summary>
	[ProtoContract]
	public class ClanRequestsOfMembership
	{
		[ProtoMember(1)]
		public Players.Player Requester { get; set; }

		[ProtoMember(2)]
		public ClanMembershipStatus Status { get; set; }
	}
}
