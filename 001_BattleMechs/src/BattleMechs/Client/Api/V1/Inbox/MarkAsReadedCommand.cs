using System.Collections.Generic;

using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Inbox
{
	/// <summary>
	/// The inbox messages to mark as read (as MarkAsFavoriteCommand names the favourites).
	/// </summary>
	[ProtoContract]
	public class MarkAsReadedCommand
	{
		[ProtoMember(1)]
		public IEnumerable<string> MessagesIds { get; set; }
	}
}
