using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A window of the clan's requests, as the player's own are asked for.
	/// </summary>
	[ProtoContract]
	public class GetClanRequestsOfMembershipQuery
	{
		[ProtoMember(1)]
		public Window Window { get; set; }
	}
}
