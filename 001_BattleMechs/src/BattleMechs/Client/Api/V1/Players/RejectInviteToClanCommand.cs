using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// Source names the screen the player acted from.
	/// </summary>
	[ProtoContract]
	public class RejectInviteToClanCommand
	{
		[ProtoMember(1)]
		public long ClanId { get; set; }

		[ProtoMember(2)]
		public string Source { get; set; }
	}
}
