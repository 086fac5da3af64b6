using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Pushed when the duel's state has changed.
	/// </summary>
	[ProtoContract]
	public class DuelChanged
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }
	}
}
