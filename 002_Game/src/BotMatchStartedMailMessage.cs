/*
 * Mail message with immediate-notification storage that MatchmakingTutorialUI subscribes to and
 * handles by switching to its going-to-match state.
 */
using Game.Mail;


public class BotMatchStartedMailMessage : MailMessage
{
    public BotMatchStartedMailMessage() : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<BotMatchStartedMailMessage>())
    {
    }
}
