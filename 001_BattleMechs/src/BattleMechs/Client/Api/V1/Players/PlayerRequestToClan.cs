using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// The player's request to join a clan, seen from the player's side.
	/// </summary>
	[ProtoContract]
	public class PlayerRequestToClan
	{
		[ProtoMember(1)]
		public Clans.Clan Clan { get; set; }

		[ProtoMember(2)]
		public Clans.ClanMembershipStatus Status { get; set; }
	}
}
