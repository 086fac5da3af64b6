using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Notifications
{
	/// <summary>
	/// A chat message: its id (the position a history request starts after) and its text.
	/// </summary>
	[ProtoContract]
	public class TextMessage
	{
		[ProtoMember(1)]
		public string Id { get; set; }

		[ProtoMember(2)]
		public string Text { get; set; }
	}
}
