/*
 * Checks that offer items take their type and values from the message put in Data, and that a
 * currency item's type string and amount credit a Wallet.
 */
using BattleMechs.Client.Message.Offer.Item;
using Game.Offers;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// An offer's items as Game/Offers reads them from the offer message, and what the player gets.
	/// </summary>
	public class OfferTests
	{
		[Fact]
		public void CurrencyItemIsReadFromItsMessageAndCredited()
		{
			var item = new CurrencyOfferItem { Data = new OfferItemCurrencyMessage { currency = "HARD", count = 500 } };
			var wallet = new Wallet();

			// HARD maps to the hard currency type, so the 500 lands in the hard balance.
			wallet.Deposit(new CurrencyCount(Price.CurrencyTypeByString(item.Type), item.Amount));

			Assert.Equal(OfferItemType.Currency, item.ItemType);
			Assert.Equal(500, wallet.Get(Price.CurrencyType.HARD));
		}

		[Fact]
		public void ItemFollowsTheMessageItIsGiven()
		{
			var item = new BuffsOfferItem { Data = new OfferItemBuffsMessage { BuffId = "armor", Count = 2 } };

			// Setting Data again changes what the item reports, so its values follow the current
			// message.
			item.Data = new OfferItemBuffsMessage { BuffId = "speed", Count = 3 };

			Assert.Equal(OfferItemType.Buffs, item.ItemType);
			Assert.Equal("speed", item.BuffId);
			Assert.Equal(3, item.BuffCount);
		}
	}
}
