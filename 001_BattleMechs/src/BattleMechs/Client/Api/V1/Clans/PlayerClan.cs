using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A player's place in a clan: the clan and the role id held there ("clan.owner" for the
	/// owner).
	/// </summary>
	[ProtoContract]
	public class PlayerClan
	{
		[ProtoMember(1, IsRequired = true)]
		public Clan Details { get; set; }

		[ProtoMember(2)]
		public string RoleId { get; set; }
	}
}
