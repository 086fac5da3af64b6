using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// Gives a member of the player's clan a role ("clan.officer", "clan.member").
	/// </summary>
	[ProtoContract]
	public class AssignRoleToClanParticipantCommand
	{
		[ProtoMember(1)]
		public string ParticipantId { get; set; }

		[ProtoMember(2)]
		public string RoleId { get; set; }
	}
}
