using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// One league reward waiting for the player; RewardTransaction is null once it was collected.
	/// </summary>
	[ProtoContract]
	public class LeagueRewardsResponseEntry
	{
		[ProtoMember(1)]
		public Transaction RewardTransaction { get; set; }
	}
}
