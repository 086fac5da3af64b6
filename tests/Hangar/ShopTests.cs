using System;
using BattleMechs.Client.Message;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The hangar's shop through the menu's MechsController (MenuContext.Mechs; an item bought
	/// through the weapon list: tests/Equip/WeaponListTests.cs), after the start as example/ does it against
	/// the game server stand-in (MenuStart).
	/// </summary>
	[Collection("Network")]
	public class ShopTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		private void BuySpider()
		{
			// The shop's level 1 mech of the type (GetShopMechs lists none: no prefab holds an IMechInfo).
			var spider = ShopMechsService.GetStartMech("Spider", 1, "");
			var ended = false;
			MenuContext.Mechs.BuyMech(spider, 2, "mech_switch", null, () => ended = true);
			_start.WaitFor(() => ended);
		}

		[Fact]
		public void AMechBoughtForSoftCurrencyIsPaidFromTheWalletAsTheServerAnswers()
		{
			BuySpider();

			var bought = Assert.Single(Player.garage.GetMechsFullInfos(), m => m.GarageSlotIndex == 2);
			Assert.Equal("Spider", bought.TypeId);
			Assert.Equal(25000 - 8000, _start.Host.Server.Player.softMoney);
			Assert.Equal(25000 - 8000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
		}

		[Fact]
		public void AMechTheWalletCannotCoverAsksTheServerNothing()
		{
			_start.Host.Server.Player.softMoney = 5000;
			Player.Reload();
			_start.WaitFor(() => Player.isLoaded && MenuContext.Wallet.Get(Price.CurrencyType.SOFT) == 5000);
			// Paid in on another device since: the server would sell now, the wallet still says 5000.
			_start.Host.Server.Player.softMoney = 25000;

			BuySpider();

			Assert.Equal(2, _start.Host.Server.Player.mechs.Count);
			Assert.Equal(25000, _start.Host.Server.Player.softMoney);
			Assert.Equal(5000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
		}
	}
}
