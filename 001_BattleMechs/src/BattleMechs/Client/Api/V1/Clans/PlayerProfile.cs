using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A player with the clan they belong to; Clan is null for a player outside any clan.
	/// </summary>
	[ProtoContract]
	public class PlayerProfile
	{
		[ProtoMember(1)]
		public Players.Player Player { get; set; }

		[ProtoMember(2)]
		public PlayerClan Clan { get; set; }
	}
}
