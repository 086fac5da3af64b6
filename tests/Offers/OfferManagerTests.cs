/*
 * Exercises the menu's offer manager through MenuStart, which gives each test a running menu. Its
 * host exposes the game server's player, the screen as text, button steps and frame stepping. Buy
 * starts a purchase of a found offer and returns its result. It returns at once if the purchase
 * has already finished, or else waits for the Finished event. Tests compare wallet and server
 * balances and the offer list before and after a purchase or a read mark.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Offer;
using Example;
using Game;
using Game.Core;
using Game.Offers;
using Game.Offers.UI;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// The menu's offers as the game started as example/ fetches them from the game server
	/// stand-in (offer/list, with the store's products), and their purchases: game currency
	/// through the server, real money through the store stand-in, which takes no payment.
	/// </summary>
	[Collection("Network")]
	public class OfferManagerTests : IDisposable
	{
		/// <summary>
		/// The field initializer starts the menu before the constructor copies its host.
		/// </summary>
		private readonly MenuStart _start = new MenuStart();
		private readonly Host _host;

		public OfferManagerTests()
		{
			_host = _start.Host;
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		private void WaitFor(Func<bool> done)
		{
			_start.WaitFor(done);
		}

		/// <summary>
		/// Returns Unknown with a null purchase when the manager starts none, as for a sold-out
		/// offer. Checking the state first takes the result from a purchase that already finished
		/// inside PurchaseOffer, rather than waiting on an event that is already past.
		/// </summary>
		private PurchaseResult Buy(string offerId, out IPurchase purchase)
		{
			PurchaseResult? result = null;
			purchase = MenuContext.OfferManager.PurchaseOffer(MenuContext.OfferManager.FindOffer(offerId),
				new OfferAnalytics { source = "test" });
			if (purchase == null)
				return PurchaseResult.Unknown;
			var finished = (purchase as OfferPurchase).State == PurchaseState.Finished;
			if (finished)
				return (purchase as OfferPurchase).Result;
			purchase.Finished += (p, r, v) => result = r;
			WaitFor(() => result.HasValue);
			return result.Value;
		}

		[Fact]
		public void TheOffersListOpensAndAStoreOfferEndsUnpaid()
		{
			var manager = MenuContext.OfferManager;
			// Ids of the offers to show, taken before anything is bought.
			var shown = manager.FindOffersToShow().ConvertAll(o => o.Id);
			long hard = MenuContext.Wallet.Get(Price.CurrencyType.HARD);

			// The offer's popup (read over XML), opened as the game opens a popup model; its buy
			// button goes to the store stand-in, which takes no payment.
			SpecialOfferPopup.Create(manager.Popups[0]);
			_start.Until(() => _host.Screen().Contains("StorePackPopup"));
			var popup = _host.Screen();
			// RunStep clicks the popup's Buy button through its test path key and returns a report
			// ending in ": passed" on success.
			var report = _host.RunStep("ButtonClick testPathKey=SpecialOfferPopup.Buy");
			// No payment is taken, so the popup returns to its Buy button rather than showing a
			// purchase in progress.
			_start.WaitFor(() => _host.Screen().Contains("Buy [button]"));

			Assert.Equal(new List<string> { "hard-pack", "store-pack", "buff-pack" }, shown);
			Assert.Contains("\"4.99\"", popup);
			Assert.EndsWith(": passed", report);
			Assert.Contains("Buy [button]", _host.Screen());
			Assert.DoesNotContain("Buying", _host.Screen());
			Assert.Equal(hard, MenuContext.Wallet.Get(Price.CurrencyType.HARD));
			// PurchaseCount stays 0 and the hard balance is unchanged because nothing was paid.
			Assert.Equal(0, ((Offer)manager.FindOffer("store-pack")).PurchaseCount);
		}

		[Fact]
		public void AGameCurrencyOfferIsPaidOnTheServerAndThenSoldOut()
		{
			long hard = MenuContext.Wallet.Get(Price.CurrencyType.HARD);
			long soft = MenuContext.Wallet.Get(Price.CurrencyType.SOFT);

			IPurchase purchase;
			var result = Buy("hard-pack", out purchase);

			Assert.Equal(PurchaseResult.Success, result);
			// hard-pack costs 50 hard and gives 10000 soft; the server's player balance must match
			// the client wallet.
			Assert.Equal(hard - 50, MenuContext.Wallet.Get(Price.CurrencyType.HARD));
			Assert.Equal(soft + 10000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.Equal(hard - 50, _host.Server.Player.hardMoney);
			Assert.DoesNotContain(MenuContext.OfferManager.FindOffersToShow(), o => o.Id == "hard-pack");
			// A second purchase of the sold-out offer never starts: Buy gets a null purchase and
			// returns Unknown.
			Assert.Equal(PurchaseResult.Unknown, Buy("hard-pack", out purchase));
			Assert.Null(purchase);
		}

		[Fact]
		public void AnOfferThePlayerCannotAffordIsRefusedAndTakesNothing()
		{
			// 10 hard is below the 50 the pack costs, so the server refuses the purchase.
			_host.Server.Player.hardMoney = 10;
			long soft = MenuContext.Wallet.Get(Price.CurrencyType.SOFT);

			IPurchase purchase;
			var result = Buy("hard-pack", out purchase);

			Assert.Equal(PurchaseResult.NotEnoughMoney, result);
			Assert.Equal(soft, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.Contains(MenuContext.OfferManager.FindOffersToShow(), o => o.Id == "hard-pack");
		}

		[Fact]
		public void AnOfferMarkedReadStaysReadInTheNextList()
		{
			var manager = MenuContext.OfferManager;
			var before = manager.FindOffer("store-pack");

			manager.MarkOffersAsRead(new Dictionary<string, OfferAnalytics> { { "store-pack", new OfferAnalytics() } });
			// The 30 frames give the read mark time to reach the server before the list is fetched
			// again.
			for (int i = 0; i < 30; i++)
				_host.RunFrame();
			manager.Fetch();
			// Fetch builds new offer objects, so a new store-pack instance signals that the new
			// list has arrived.
			WaitFor(() => manager.FindOffer("store-pack") != before);

			Assert.NotSame(before, manager.FindOffer("store-pack"));
			Assert.Equal(OfferState.Unread, ((Offer)manager.FindOffer("hard-pack")).State);
			Assert.Equal(OfferState.Read, ((Offer)manager.FindOffer("store-pack")).State);
		}
	}
}
