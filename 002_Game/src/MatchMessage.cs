using Game.Mail;

/// <summary>
/// Base of the messages about the running match; all share one id prefix and are delivered at once.
/// </summary>
public abstract class MatchMessage : MailMessage
{
	protected MatchMessage()
		: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(MatchMessage).ToString()))
	{
	}
}
