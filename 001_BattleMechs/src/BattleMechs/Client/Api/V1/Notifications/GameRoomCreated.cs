using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Notifications
{
	/// <summary>
	/// The server made the room of a match the player was queued for.
	/// </summary>
	[ProtoContract]
	public class GameRoomCreated
	{
		[ProtoMember(1)]
		public Matchmaking2.GameRoomInfo GameRoomInfo { get; set; }
	}
}
