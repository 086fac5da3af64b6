using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// One player on a scoreboard. ChangeDivision is null when no division change is pending,
	/// PreviousDivision when there was no previous season.
	/// </summary>
	[ProtoContract]
	public class ScoreboardEntry
	{
		[ProtoMember(1)]
		public Players.Player Player { get; set; }

		[ProtoMember(2)]
		public int Scores { get; set; }

		[ProtoMember(3)]
		public int LegendaryTrophies { get; set; }

		[ProtoMember(4)]
		public DivisionInfo Division { get; set; }

		[ProtoMember(5)]
		public DivisionInfo PreviousDivision { get; set; }

		[ProtoMember(6)]
		public ChangeDivisionAction ChangeDivision { get; set; }

		[ProtoMember(7)]
		public RewardInfo PreviousSeasonEndReward { get; set; }
	}
}
