/*
 * Dataless mail message, created with immediate-notification storage and no other state.
 */
namespace Game.Mail
{
    public class GameplayFinishedMessage : MailMessage
    {
        public GameplayFinishedMessage() : base(StorageType.IMMEDIATE_NOTIFICATION)
        {
        }
    }
}
