namespace Game.Mail
{
	/// <summary>
	/// Posted when a video ad starts showing (true) and when it has closed (false).
	/// </summary>
	public class AdsShowStatusMailMessage : MailMessage
	{
		public AdsShowStatusMailMessage(bool isShowing)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<AdsShowStatusMailMessage>())
		{
			IsShowing = isShowing;
		}

		public bool IsShowing { get; private set; }
	}
}
