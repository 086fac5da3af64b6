/*
 * Defines message types built on the mail base classes: an inbox message that keeps a title and
 * text, three notification classes that differ only in the type name used to build their id, and
 * two immediate messages that carry no data, for garage updates and level-ups.
 */
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Message;
using ClientCommons;
using NotificationType = BattleMechs.Client.Api.V1.NotificationType;


namespace Game.Mail
{
    public class NotificationMailMessage : InboxMailMessage
    {
        /// <summary>
        /// Title and Text are set only here; the storage-type constructor below leaves both null.
        /// </summary>
        public NotificationMailMessage(InboxMessage msg) : base(msg)
        {
            Title = msg.title;
            Text = msg.text;
        }

        public NotificationMailMessage(StorageType storageType, string id) : base(storageType, id)
        {
        }

        public string Title { get; private set; }
        public string Text { get; private set; }
    }

    public class MMNotificationReceived : NotificationReceived
    {
        /// <summary>
        /// All three notification classes use immediate-notification storage and build their id
        /// from their own full type name.
        /// </summary>
        public MMNotificationReceived(NotificationType notificationType, object notification)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(MMNotificationReceived).ToString()),
                notificationType, notification)
        {
        }
    }
    public class SquadNotificationReceived : NotificationReceived
    {
        public SquadNotificationReceived(NotificationType notificationType, object notification)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(SquadNotificationReceived).ToString()),
                notificationType, notification)
        {
        }
    }
    public class DuelNotificationReceived : NotificationReceived
    {
        public DuelNotificationReceived(NotificationType notificationType, object notification)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(DuelNotificationReceived).ToString()),
                notificationType, notification)
        {
        }
    }

    public class PlayerGarageMessageUpdated : MailMessage
    {
        /// <summary>
        /// Passes a null id, unlike the level-up message, which builds one from its type name.
        /// </summary>
        public PlayerGarageMessageUpdated() : base(StorageType.IMMEDIATE_NOTIFICATION, null)
        {
        }
    }

    public class PlayerLevelUpMailMessge : MailMessage
    {
        public PlayerLevelUpMailMessge() : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(PlayerLevelUpMailMessge).ToString()))
        {
        }
    }
}
