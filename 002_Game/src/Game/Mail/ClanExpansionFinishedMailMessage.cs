namespace Game.Mail
{
	/// <summary>
	/// Posted when the clan's expansion event has finished.
	/// </summary>
	public class ClanExpansionFinishedMailMessage : MailMessage
	{
		public ClanExpansionFinishedMailMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ClanExpansionFinishedMailMessage>())
		{
		}
	}
}
