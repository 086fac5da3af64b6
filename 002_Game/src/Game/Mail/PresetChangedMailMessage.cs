namespace Game.Mail
{
	/// <summary>
	/// Posted when the player's robot preset has changed.
	/// </summary>
	public class PresetChangedMailMessage : MailMessage
	{
		public PresetChangedMailMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<PresetChangedMailMessage>())
		{
		}
	}
}
