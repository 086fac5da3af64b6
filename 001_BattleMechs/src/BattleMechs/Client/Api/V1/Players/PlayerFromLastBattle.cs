using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// A player met in a recent battle; Teammate tells whether they fought on the same team.
	/// </summary>
	[ProtoContract]
	public class PlayerFromLastBattle
	{
		[ProtoMember(1)]
		public Player Player { get; set; }

		[ProtoMember(2)]
		public Clans.PlayerClan Clan { get; set; }

		[ProtoMember(3)]
		public bool Teammate { get; set; }
	}
}
