using BattleMechs.Client.Message.Offer.Price;

namespace Game.Offers
{
	/// <summary>
	/// Reads an offer's actual and previous (fake) price from its price message.
	/// </summary>
	internal static class PriceFactory
	{
		internal class Prices
		{
			public IOfferPrice Actual;
			public IOfferPrice Fake;
			public OfferPurchaseModel PurchaseModel;
			public float Discount;
		}

		/// <summary>
		/// A game-currency price is bought by in-game currency, with countOld as the fake price. A
		/// real price stays Undefined until the store's products come (see the other overload).
		/// Null when the message has neither.
		/// </summary>
		public static Prices CreatePrices(Offer offer, OfferPriceMessage message)
		{
			if (message == null)
			{
				return null;
			}
			if (message.realPrice != null)
			{
				return CreatePrices(offer, message, null, null);
			}
			var virtualPrice = message.virtualPrice;
			if (virtualPrice == null)
			{
				return null;
			}
			var prices = new Prices
			{
				Actual = new InGameCurrency(virtualPrice.currency, virtualPrice.count),
				PurchaseModel = OfferPurchaseModel.ByInGameCurrency
			};
			if (virtualPrice.countOld.HasValue)
			{
				prices.Fake = new InGameCurrency(virtualPrice.currency, virtualPrice.countOld.Value);
				prices.Discount = offer.ComputeDiscount(virtualPrice.count, virtualPrice.countOld.Value);
			}
			return prices;
		}

		/// <summary>
		/// The real-money price with the store products of its SKUs; null without a real price.
		/// The discount comes from the products' prices once both are known.
		/// </summary>
		public static Prices CreatePrices(Offer offer, OfferPriceMessage message, MoneyController.Product realProduct,
			MoneyController.Product fakeProduct)
		{
			if (message == null || message.realPrice == null)
			{
				return null;
			}
			var realPrice = message.realPrice;
			var prices = new Prices
			{
				Actual = new Real(realPrice.realSKU, realProduct),
				PurchaseModel = OfferPurchaseModel.Undefined
			};
			if (!string.IsNullOrEmpty(realPrice.fakeSKU))
			{
				prices.Fake = new Real(realPrice.fakeSKU, fakeProduct);
			}
			if (realProduct != null && fakeProduct != null)
			{
				prices.Discount = offer.ComputeDiscount(realProduct.Price, fakeProduct.Price);
			}
			return prices;
		}
	}
}
