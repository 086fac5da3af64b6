using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// The new duel's id and its state.
	/// </summary>
	[ProtoContract]
	public class CreateDuelResponse
	{
		[ProtoMember(1, IsRequired = true)]
		public string DuelId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public Duel State { get; set; }
	}
}
