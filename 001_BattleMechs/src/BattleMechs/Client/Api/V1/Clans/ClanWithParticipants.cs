using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A clan with its full roster; the owner is the participant whose RoleId is "clan.owner".
	/// </summary>
	[ProtoContract]
	public class ClanWithParticipants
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
		public List<ClanParticipant> Participants { get; set; }

		[ProtoMember(8)]
		public string CountryFlag { get; set; }

		/// <summary>
		/// The league score a player needs for his request to join to be listed to the officers.
		/// </summary>
		[ProtoMember(9)]
		public int CandidateMinimalRating { get; set; }

		[ProtoMember(10)]
		public Leagues.ClanLeaguePosition LeaguePosition { get; set; }
	}
}
