using BattleMechs.Client.Api.V1;

namespace Game.Mail
{
	/// <summary>
	/// A clan event that the client caused itself, such as cancelling a join request; it reaches the
	/// same handlers as the clan notices from the server.
	/// </summary>
	public class LocalClanMailMessage : MailMessage
	{
		public LocalClanMailMessage(NotificationType notificationType)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<LocalClanMailMessage>())
		{
			NotificationType = notificationType;
		}

		public NotificationType NotificationType { get; private set; }
	}
}
