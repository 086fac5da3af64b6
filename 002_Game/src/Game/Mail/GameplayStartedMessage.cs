/*
 * Mail message without fields, always constructed with immediate-notification storage.
 */
namespace Game.Mail
{
    public class GameplayStartedMessage : MailMessage
    {
        public GameplayStartedMessage() : base(StorageType.IMMEDIATE_NOTIFICATION)
        {
        }
    }
}
