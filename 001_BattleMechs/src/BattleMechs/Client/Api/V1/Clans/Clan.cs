using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A clan as lists show it. A null Capacity means the default size from the clan settings.
	/// </summary>
	[ProtoContract]
	public class Clan
	{
		[ProtoMember(1)]
		public long Id { get; set; }

		[ProtoMember(2)]
		public string Name { get; set; }

		[ProtoMember(3)]
		public string Abbreviation { get; set; }

		[ProtoMember(4)]
		public string Slogan { get; set; }

		[ProtoMember(5)]
		public int Score { get; set; }

		[ProtoMember(6)]
		public int Place { get; set; }

		[ProtoMember(7)]
		public int ParticipantsCount { get; set; }

		[ProtoMember(8)]
		public int? Capacity { get; set; }

		[ProtoMember(9)]
		public Players.Player Owner { get; set; }

		/// <summary>
		/// The clan's rating in the clan league; null for a clan outside it.
		/// </summary>
		[ProtoMember(10)]
		public ClanPositionInTop LeaguePosition { get; set; }
	}
}
