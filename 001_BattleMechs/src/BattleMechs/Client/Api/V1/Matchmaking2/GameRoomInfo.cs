using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Matchmaking2
{
	/// <summary>
	/// Where a found match runs. A negative TeamIndex means no team is assigned.
	/// </summary>
	[ProtoContract]
	public class GameRoomInfo
	{
		[ProtoMember(1)]
		public string GameId { get; set; }

		[ProtoMember(2)]
		public string Location { get; set; }

		[ProtoMember(3)]
		public int TeamIndex { get; set; }

		[ProtoMember(4)]
		public string UdpAddress { get; set; }

		[ProtoMember(5)]
		public GameType GameType { get; set; }

		[ProtoMember(6)]
		public string GameConfigVersionId { get; set; }
	}
}
