using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	/// <summary>
	/// A text the player posts to a chat channel.
	/// </summary>
	[ProtoContract]
	public class PublishChatMessageCommand
	{
		[ProtoMember(1)]
		public Channel Channel { get; set; }

		[ProtoMember(2)]
		public string Text { get; set; }
	}
}
