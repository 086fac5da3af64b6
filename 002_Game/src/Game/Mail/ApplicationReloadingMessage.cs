/*
 * Empty mail message sent with immediate-notification storage, carrying no data.
 */
namespace Game.Mail
{
    public class ApplicationReloadingMessage : MailMessage
    {
        public ApplicationReloadingMessage() : base(StorageType.IMMEDIATE_NOTIFICATION)
        {

        }
    }
}
