using System.Collections.Generic;

namespace Game.Offers
{
	/// <summary>
	/// An offer as the screens and popups read it.
	/// </summary>
	public interface IOffer
	{
		string Id { get; }
		string StyleType { get; }
		float Discount { get; }
		string DiscountKey { get; }
		IOfferPrice RealPrice { get; }
		OfferPurchaseModel PurchaseModel { get; }
		bool Sold { get; }
		List<IOfferItem> Items { get; }

		/// <summary>
		/// Milliseconds left at the given server time.
		/// </summary>
		long GetTtl(long time);
	}
}
