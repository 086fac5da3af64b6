/*
 * Tests MoneyController with a product list applied after Begin. Lookups by sku and by server type
 * go through static methods, and End is called before the asserts. A purchase attempt runs a few
 * frames and must not raise onProductBoughtSuccess.
 */
using BattleMechs.Client.Message;
using Game;
using UnityEngine;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// Store products from the server's list, and a purchase that no store pays.
	/// </summary>
	public class PurchaseTests
	{
		private static MoneyController StartWithProducts()
		{
			EngineLoop.Reset();
			var money = new MoneyController();
			money.Begin();
			// Three products: gold with a price, influence without one, and one whose type string
			// matches no ProductType.
			money.Apply(new ProductListMessage
			{
				products = new Collection<ProductMessage>
				{
					new ProductMessage { sku = "gold_1", productType = "GOLD", amount = 100, priceText = "$0.99", price = 0.99 },
					new ProductMessage { sku = "influence_1", productType = "INFLUENCE", amount = 50 },
					new ProductMessage { sku = "odd_1", productType = "NOT_A_TYPE", amount = 1 }
				}
			});
			return money;
		}

		[Fact]
		public void PurchaseWithoutPaymentStaysUnbought()
		{
			var money = StartWithProducts();
			var bought = false;
			money.onProductBoughtSuccess += (product, response) => bought = true;

			money.PurchaseProduct(MoneyController.ProductBySku("gold_1"), string.Empty, "test");
			// Three frames give any purchase callback a chance to run before End.
			EngineLoop.RunFrames(3);
			money.End();

			Assert.False(money.IsSupported());
			Assert.False(bought);
		}

		[Fact]
		public void ProductsAreFoundBySkuAndServerType()
		{
			var money = StartWithProducts();

			var bySku = MoneyController.GetProductsBySku(new System.Collections.Generic.List<string> { "influence_1", "missing", "gold_1" });
			var influence = MoneyController.ProductsByType("INFLUENCE");
			var odd = MoneyController.ProductBySku("odd_1");
			money.End();

			// The unknown sku is skipped, and the result keeps the requested order.
			Assert.Equal(new[] { "influence_1", "gold_1" }, bySku.ConvertAll(x => x.Sku));
			Assert.Equal("influence_1", Assert.Single(influence).Sku);
			Assert.Equal(MoneyController.ProductType.UNDEFINED, odd.Type);
			// After End, the static lookup finds nothing.
			Assert.Null(MoneyController.ProductBySku("gold_1"));
		}
	}
}
