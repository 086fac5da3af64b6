using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// The public face of a player as other players see it: id, name, level, the icon and title
	/// shown beside the name, the league standing and the activity scores. League and
	/// ActivityScores are null when the server leaves them out.
	/// </summary>
	[ProtoContract]
	public class Player
	{
		[ProtoMember(1, IsRequired = true)]
		public string Id { get; set; }

		[ProtoMember(2)]
		public string Name { get; set; }

		[ProtoMember(3)]
		public int Level { get; set; }

		[ProtoMember(4)]
		public string IconId { get; set; }

		[ProtoMember(5)]
		public string TitleId { get; set; }

		[ProtoMember(6, IsRequired = false)]
		public Clans.PlayerLeague League { get; set; }

		[ProtoMember(7, IsRequired = false)]
		public ActivityScores ActivityScores { get; set; }

		[ProtoMember(8)]
		public PlayerOnlineState PlayerOnlineState { get; set; }
	}
}
