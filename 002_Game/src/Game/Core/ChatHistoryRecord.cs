using BattleMechs.Client.Api.V1.Notifications;

namespace Game.Core
{
	/// <summary>
	/// One message of a chat's history.
	/// </summary>
	public class ChatHistoryRecord
	{
		public ChatHistoryRecord(TextMessage message)
		{
			Message = message;
		}

		public TextMessage Message { get; private set; }
	}
}
