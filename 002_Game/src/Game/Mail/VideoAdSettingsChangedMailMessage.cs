namespace Game.Mail
{
	/// <summary>
	/// Posted when the availability of rewarded video ads has changed.
	/// </summary>
	public class VideoAdSettingsChangedMailMessage : MailMessage
	{
		public VideoAdSettingsChangedMailMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<VideoAdSettingsChangedMailMessage>())
		{
		}
	}
}
