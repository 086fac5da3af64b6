namespace Game.Mail
{
	/// <summary>
	/// Posted once the store's billing is known to be available, so purchase buttons can be enabled.
	/// </summary>
	public class BillingSupportedMailMessage : MailMessage
	{
		public BillingSupportedMailMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<BillingSupportedMailMessage>())
		{
		}
	}
}
