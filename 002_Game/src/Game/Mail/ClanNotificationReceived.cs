using BattleMechs.Client.Api.V1;

namespace Game.Mail
{
	/// <summary>
	/// Clan notices and text messages pushed by the server, delivered at once like the matchmaking,
	/// squad and duel notices.
	/// </summary>
	public class ClanNotificationReceived : NotificationReceived
	{
		public ClanNotificationReceived(NotificationType notificationType, object notification)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(ClanNotificationReceived).ToString()),
				notificationType, notification)
		{
		}
	}
}
