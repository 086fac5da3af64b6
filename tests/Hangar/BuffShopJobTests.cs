using System;
using BattleMechs.Client.Message.Offer;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The buff shop (the BuffShop screen, served by its mediator over MenuContext.BuffShopService)
	/// after the start as example/ does it against the game server stand-in (MenuStart), opened by
	/// the hangar's buffs button (Hangar.Buffs): it opens listing the server's battle buffs, and a
	/// buff bought through its offer shows there as held; its details button opens the details popup.
	/// </summary>
	[Collection("Network")]
	public class BuffShopJobTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void TheBuffShopListsTheServersBuffsAndABoughtOneIsHeld()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Buffs"));
			// The shop lists its starting tab's buffs as it opens, with no tab pressed.
			_start.Until(() => _start.Host.Screen().Contains("+50%"));
			var listed = _start.Host.Screen();
			long soft = MenuContext.Wallet.Get(Price.CurrencyType.SOFT);

			// A buff is sold as an offer's item (BuffsOfferItem); the offers screen is out, so the
			// purchase starts as its buy button's SpecialOfferPopup.Buy starts it.
			var offer = MenuContext.OfferManager.FindOffer("buff-pack");
			MenuContext.OfferManager.PurchaseOffer(offer, new OfferAnalytics { source = "test" });
			_start.Until(() => _start.Host.Screen().Contains("Stored"));

			Assert.Contains("\"+20%\"", listed);
			Assert.Contains("\"+50%\"", listed);
			Assert.DoesNotContain("Stored", listed);
			Assert.Equal(soft - 1000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.Equal(1, MenuContext.BuffShopService.Stored.Find(b => b.id == "buff-exp-1d").Amount);
		}

		[Fact]
		public void TheDetailsButtonOpensTheDetailsPopupAndItsOkClosesIt()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Buffs"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=BuffShop.Details"));
			_start.Until(() => _start.Host.Screen().Contains("BuffShopDetailsPopup(Clone)\n        Close [button]\n        Ok [button]"));

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=BuffShopDetailsPopup.Ok"));
			_start.Until(() => !_start.Host.Screen().Contains("BuffShopDetailsPopup"));
		}
	}
}
