using BattleMechs.Client.Api.V1;
using InboxMessage = BattleMechs.Client.Message.InboxMessage;

namespace Game.Inbox
{
	/// <summary>
	/// One message of the player's inbox as the server sent it.
	/// </summary>
	public class InboxRecord : IInboxRecord
	{
		public InboxRecord(InboxMessage message)
		{
			Message = message;
		}

		public InboxMessage Message { get; private set; }

		public object Notification
		{
			get { return Message; }
		}

		public NotificationType Type
		{
			get { return NotificationType.InboxNewMessage; }
		}
	}
}
