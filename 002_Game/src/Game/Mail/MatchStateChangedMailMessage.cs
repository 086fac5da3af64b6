/*
 * Immediate mail carrying a MatchState; its null Id is never used, since it is delivered at once.
 */
using Game.Match;

namespace Game.Mail
{
	public class MatchStateChangedMailMessage : MailMessage
	{
		public MatchStateChangedMailMessage(MatchState matchState) : base(StorageType.IMMEDIATE_NOTIFICATION, null)
		{
			State = matchState;
		}

		public MatchState State { get; private set; }
	}
}
