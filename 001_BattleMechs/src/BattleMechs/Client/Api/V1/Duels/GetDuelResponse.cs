using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// The duel's state; null when the player is not in it.
	/// </summary>
	[ProtoContract]
	public class GetDuelResponse
	{
		[ProtoMember(1)]
		public Duel State { get; set; }
	}
}
