using BattleMechs.Client.Api.V1;

namespace Game.Mail
{
	/// <summary>
	/// Base of the server push notifications: the notification type and its deserialized body,
	/// which is null when the body could not be read.
	/// </summary>
	public abstract class NotificationReceived : MailMessage
	{
		private readonly object _notification;

		protected NotificationReceived(StorageType storage, string id, NotificationType notificationType, object notification)
			: base(storage, id)
		{
			NotificationType = notificationType;
			_notification = notification;
		}

		public NotificationType NotificationType { get; private set; }

		/// <summary>
		/// The body as T, or null when it is absent or of another type.
		/// </summary>
		public T GetNotification<T>() where T : class
		{
			return _notification as T;
		}
	}
}
