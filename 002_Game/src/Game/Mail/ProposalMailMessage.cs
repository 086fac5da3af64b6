namespace Game.Mail
{
	/// <summary>
	/// Base of the promo notices; subclasses tell activation, deactivation and a change of the
	/// current promo apart.
	/// </summary>
	public abstract class ProposalMailMessage : MailMessage
	{
		protected ProposalMailMessage(PromoController.Promo promo)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ProposalMailMessage>())
		{
			Promo = promo;
		}

		public PromoController.Promo Promo { get; private set; }
	}
}
