using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// The league rewards the player may collect and the end of the current season. Each reward is
	/// null (or the list empty) when there is none.
	/// </summary>
	[ProtoContract]
	public class LeagueRewardsResponse
	{
		[ProtoMember(1)]
		public LeagueRewardsResponseEntry PersonalEndSeasonReward { get; set; }

		[ProtoMember(2)]
		public List<LeagueRewardsResponseEntry> ClanEndSeasonReward { get; set; }

		[ProtoMember(3)]
		public List<LeagueRewardsResponseEntry> ClanChangeDivisionReward { get; set; }

		[ProtoMember(4)]
		public DateTime CurrentSeasonEndAt { get; set; }
	}
}
