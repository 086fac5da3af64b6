namespace Game.Mail
{
	/// <summary>
	/// Base of the wallet balance notices; each subclass names the currency that changed.
	/// </summary>
	public abstract class WalletChangedMailMessage : MailMessage
	{
		protected WalletChangedMailMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<WalletChangedMailMessage>())
		{
		}

		public Price.CurrencyType CurrencyId { get; protected set; }
	}
}
