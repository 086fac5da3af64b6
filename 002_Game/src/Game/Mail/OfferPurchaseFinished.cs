using Game.Offers;

namespace Game.Mail
{
	/// <summary>
	/// Posted when a purchase has gone through.
	/// </summary>
	public class OfferPurchaseFinished : MailMessage
	{
		public OfferPurchaseFinished(IPurchase purchase)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<OfferPurchaseFinished>())
		{
			Purchase = purchase;
		}

		public IPurchase Purchase { get; private set; }
	}
}
