using BattleMechs.Client.Api.V1;

namespace Game.Inbox
{
	/// <summary>
	/// One message of the inbox: its notification and the notification's type.
	/// </summary>
	public interface IInboxRecord
	{
		object Notification { get; }

		NotificationType Type { get; }
	}
}
