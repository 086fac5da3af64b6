using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Takes the player back into the duel after its battle.
	/// </summary>
	[ProtoContract]
	public class RejoinDuelAfterBattleRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }
	}
}
