using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Sets the duel's map and game mode.
	/// </summary>
	[ProtoContract]
	public class SetDuelPreferencesRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }

		[ProtoMember(2)]
		public DuelPreferences DuelPreferences { get; set; }
	}
}
