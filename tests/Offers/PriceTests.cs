/*
 * Covers how prices are read. A clan expansion donate button picks its icon and formats its amount
 * from a currency string. Currency strings map to CurrencyType, including generic types. Price is
 * built from an item type's price fields, and a server id-value pair converts to CurrencyCount.
 * Set writes private fields by reflection to wire the button without a scene.
 */
using System.Reflection;
using BattleMechs.Client.Api.V1.Festival;
using BattleMechs.Client.Message;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// Prices as the shop reads them: currencies named by the server's strings, amounts from an item
	/// type's price fields.
	/// </summary>
	public class PriceTests
	{
		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void DonateButtonShowsThePriceInTheCurrencyItsStringNames()
		{
			EngineLoop.Reset();
			var button = new GameObject("Donate").AddComponent<ClanExpansionDonateButton>();
			var icon = new GameObject("Icon").AddComponent<Image>();
			var hardSprite = new Sprite();
			var icons = icon.gameObject.AddComponent<ChangeIconById>();
			// Icons are chosen by currency string, so Currency HARD must select hardSprite.
			Set(icons, "_icons", new[]
			{
				new ChangeIconById.IconById { Id = "SOFT", Icon = new Sprite() },
				new ChangeIconById.IconById { Id = "HARD", Icon = hardSprite }
			});
			var priceText = new GameObject("Price").AddComponent<Text>();
			Set(button, "_amountText", new GameObject("Amount").AddComponent<Text>());
			Set(button, "_priceText", priceText);
			Set(button, "_currencyIcon", icon);
			Set(button, "_throbber", new GameObject("Throbber"));

			// A price of 1500 must show as "1 500", with a space between thousands.
			button.Setup(new ClanExpansionPrice { Currency = "HARD", Experience = 500, Price = 1500 });

			Assert.Same(hardSprite, icon.sprite);
			Assert.Equal("1 500", priceText.text);
		}

		[Fact]
		public void CurrencyStringNamesTheSameTypeAndFormatsBack()
		{
			var hard = Price.CurrencyTypeByString("HARD");
			// A string that names no built-in currency gives a generic type that equals Generic of
			// the same string and prints that string back.
			var shard = Price.CurrencyTypeByString("shard_gun");

			Assert.Equal(Price.CurrencyType.HARD, hard);
			Assert.True(shard == Price.CurrencyType.Generic("shard_gun"));
			Assert.True(shard != Price.CurrencyType.SOFT);
			Assert.Equal("shard_gun", shard.ToString());
			// null maps to UNDEFINED.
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

			// The zero hardPrice leaves hard out, so Has is false, while soft 1200 and the shard
			// price 15 are kept.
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
			// Multiplying scales the count: 300 * 3 = 900.
			Assert.Equal(900, (count * 3).Count);
			// A null pair converts to a count that reports IsVoid, as CurrencyCount.Void does.
			Assert.True(((CurrencyCount) null).IsVoid);
			Assert.True(CurrencyCount.Void.IsVoid);
		}
	}
}
