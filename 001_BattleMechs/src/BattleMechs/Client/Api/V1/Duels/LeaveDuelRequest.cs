using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Leaves the duel.
	/// </summary>
	[ProtoContract]
	public class LeaveDuelRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }
	}
}
