namespace Game.Mail
{
	/// <summary>
	/// Posted when the offer manager's state has changed.
	/// </summary>
	public class OfferManagerStateChanged : MailMessage
	{
		public OfferManagerStateChanged()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<OfferManagerStateChanged>())
		{
		}
	}
}
