using BattleMechs.Client.Api.V1;

namespace Game.Inbox
{
	/// <summary>
	/// An inbox object that stands for an event: its notification and type.
	/// </summary>
	public interface IInboxEvent
	{
		object Notification { get; }

		NotificationType Type { get; }
	}
}
