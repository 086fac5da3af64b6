namespace Game.Mail
{
	/// <summary>
	/// Posted on a support desk event; for ReceivedAnswer, Data holds the count of unread answers.
	/// </summary>
	public class HelpshiftStatusMailMessage : MailMessage
	{
		public enum HelpshiftStatus
		{
			ReceivedAnswer,
			SessionEnded
		}

		public HelpshiftStatusMailMessage(HelpshiftStatus status, string data)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<HelpshiftStatusMailMessage>())
		{
			Status = status;
			Data = data;
		}

		public HelpshiftStatus Status { get; private set; }
		public string Data { get; private set; }
	}
}
