/*
 * Notification stored as long-term, with a message id built from this class's type name and the
 * given type and payload passed through.
 */
namespace Game.Mail
{
    using BattleMechs.Client.Api.V1;

    public class BattleNotificationReceived : NotificationReceived
    {
        public BattleNotificationReceived(NotificationType notificationType, object notification)
            : base(StorageType.LONGTERM_NOTIFICATION, GenMessageId(typeof(BattleNotificationReceived).ToString()), notificationType, notification)
        {
        }
    }
}
