using Game.Logger;

namespace Game.Mail
{
	/// <summary>
	/// Posted when the match logger has new data about the last match.
	/// </summary>
	public class LoggerChangedMailMessage : MailMessage
	{
		public LoggerChangedMailMessage(IMatchInfo matchInfo)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<LoggerChangedMailMessage>())
		{
			MatchInfo = matchInfo;
		}

		public IMatchInfo MatchInfo { get; private set; }
	}
}
