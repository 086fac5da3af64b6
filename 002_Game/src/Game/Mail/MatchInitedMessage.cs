using Game.Match;

namespace Game.Mail
{
	/// <summary>
	/// Posted when a match has been set up, with its type.
	/// </summary>
	public class MatchInitedMessage : MailMessage
	{
		public MatchInitedMessage(MatchType type)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<MatchInitedMessage>())
		{
			Type = type;
		}

		public MatchType Type { get; private set; }
	}
}
