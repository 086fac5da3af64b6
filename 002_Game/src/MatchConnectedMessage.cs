/*
 * Immediate-notification mail message whose id is generated from the MatchMessage type name.
 */
using Game.Mail;

public class MatchConnectedMessage : MailMessage
{
    public MatchConnectedMessage()
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(MatchMessage).ToString()))
    {
    }
}
