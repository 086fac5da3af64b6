using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// The clan's invite to a player, seen from the clan's side.
	/// </summary>
	[ProtoContract]
	public class InviteToClan
	{
		[ProtoMember(1)]
		public Players.Player InvitedPlayer { get; set; }

		[ProtoMember(2)]
		public ClanMembershipStatus Status { get; set; }
	}
}
