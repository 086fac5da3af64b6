using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Asks for the state of the duel.
	/// </summary>
	[ProtoContract]
	public class GetDuelRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }
	}
}
