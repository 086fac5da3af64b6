using BattleMechs.Client.Message;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// Prices as the shop reads them: currencies named by the server's strings, amounts from an item
	/// type's price fields.
	/// </summary>
	public class PriceTests
	{
		[Fact]
		public void CurrencyStringNamesTheSameTypeAndFormatsBack()
		{
			var hard = Price.CurrencyTypeByString("HARD");
			var shard = Price.CurrencyTypeByString("shard_gun");

			Assert.Equal(Price.CurrencyType.HARD, hard);
			Assert.True(shard == Price.CurrencyType.Generic("shard_gun"));
			Assert.True(shard != Price.CurrencyType.SOFT);
			Assert.Equal("shard_gun", shard.ToString());
			Assert.Equal(Price.CurrencyType.UNDEFINED, Price.CurrencyTypeByString(null));
		}

		[Fact]
		public void ItemTypePriceKeepsOnlyTheCurrenciesItAsksFor()
		{
			var type = new EquipmentFullTypeMessage
			{
				softPrice = 1200,
				hardPrice = 0,
				shardPrice = new Collection<IdWithLong> { new IdWithLong { id = "shard_gun", value = 15 } }
			};

			var price = new Price(type);

			Assert.True(price.IsValid);
			Assert.Equal(1200, price.Get(Price.CurrencyType.SOFT));
			Assert.False(price.Has(Price.CurrencyType.HARD));
			Assert.Equal(15, price.Money[Price.CurrencyTypeByString("shard_gun")]);
			Assert.False(Price.InvalidPrice.IsValid);
		}

		[Fact]
		public void ServerAmountBecomesCurrencyCountAndNullIsVoid()
		{
			var count = (CurrencyCount) new IdWithLong { id = "SOFT", value = 300 };

			Assert.Equal(Price.CurrencyType.SOFT, count.CurrencyType);
			Assert.Equal(900, (count * 3).Count);
			Assert.True(((CurrencyCount) (IdWithLong) null).IsVoid);
			Assert.True(CurrencyCount.Void.IsVoid);
		}
	}
}
