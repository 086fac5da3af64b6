/*
 * Immediate-notification mail message, with an id generated from its type name, posted whenever
 * the squad instance is replaced.
 */
namespace Game.Mail
{
    public class SquadInstanceChangedMessage : MailMessage
    {
       
        public SquadInstanceChangedMessage() : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(SquadInstanceChangedMessage).ToString()))
        { 
        }
    }
}
