using System.Collections.Generic;

namespace Game.Core
{
	/// <summary>
	/// One of the player's chats as ChatManager hands it out: which chat it is, its messages in
	/// order, and sending a text to it.
	/// </summary>
	public interface IChat
	{
		ChatType GetChatType { get; }

		IList<ChatHistoryRecord> Messages { get; }

		void Send(string text);
	}
}
