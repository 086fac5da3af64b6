using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// A clan's standing in the clan league. Division is null while the clan qualifies,
	/// ChangeDivision while no division change is pending.
	/// </summary>
	[ProtoContract]
	public class ClanLeaguePosition
	{
		[ProtoMember(1)]
		public DivisionInfo Division { get; set; }

		[ProtoMember(2)]
		public int Scores { get; set; }

		[ProtoMember(3)]
		public ChangeDivisionAction ChangeDivision { get; set; }

		[ProtoMember(4)]
		public DivisionInfo PreviousSeasonDivision { get; set; }
	}
}
