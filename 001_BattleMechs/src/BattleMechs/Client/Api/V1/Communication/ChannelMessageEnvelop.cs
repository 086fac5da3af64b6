using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	/// <summary>
	/// Data holds one protobuf-encoded message, for chat a Notifications.TextMessage.
	/// </summary>
	[ProtoContract]
	public class ChannelMessageEnvelop
	{
		[ProtoMember(1)]
		public byte[] Data { get; set; }
	}
}
