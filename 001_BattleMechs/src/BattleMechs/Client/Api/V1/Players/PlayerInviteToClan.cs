using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// A clan's invite, seen from the invited player's side.
	/// </summary>
	[ProtoContract]
	public class PlayerInviteToClan
	{
		[ProtoMember(1)]
		public Clans.Clan Clan { get; set; }

		[ProtoMember(2)]
		public Clans.ClanMembershipStatus Status { get; set; }
	}
}
