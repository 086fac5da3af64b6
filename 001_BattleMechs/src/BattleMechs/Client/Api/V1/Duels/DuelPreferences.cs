using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// A null Location or GameMode means the duel has no fixed map or mode.
	/// </summary>
	[ProtoContract]
	public class DuelPreferences
	{
		[ProtoMember(1)]
		public string Location { get; set; }

		[ProtoMember(2)]
		public Matchmaking2.GameMode? GameMode { get; set; }
	}
}
