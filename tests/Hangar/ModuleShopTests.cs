using System;
using BattleMechs.Client.Message;
using Game.Core;
using RSG;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// Buying a module for soft currency through the menu's ModulesService, after the start as
	/// example/ does it against the game server stand-in (MenuStart): the wallet pays, the server
	/// adds the module; a price the wallet can't cover asks the server nothing.
	/// </summary>
	[Collection("Network")]
	public class ModuleShopTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		private static IPromise Buy()
		{
			return MenuContext.ZenjectContainer.Resolve<ModulesService>().Buy(null, "Shield", -1);
		}

		[Fact]
		public void AModuleBoughtForSoftCurrencyIsPaidFromTheWalletAndAdded()
		{
			var bought = false;
			Buy().Then(() => bought = true);
			_start.WaitFor(() => bought && Player.softMoney != 25000);

			var module = Assert.Single(_start.Host.Server.Player.Modules);
			Assert.Equal("Shield", module.itemId);
			Assert.Contains(Player.serverPlayerData.Modules, m => m.id == module.id);
			Assert.Equal(25000 - 3000, Player.softMoney);
			Assert.Equal(25000 - 3000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
		}

		[Fact]
		public void AModuleTheWalletCannotCoverAsksTheServerNothing()
		{
			_start.Host.Server.Player.softMoney = 1000;
			Player.Reload();
			_start.WaitFor(() => Player.softMoney == 1000);
			// Paid in on another device since: the server would sell now, the wallet still says 1000.
			_start.Host.Server.Player.softMoney = 25000;

			var bought = false;
			Buy().Then(() => bought = true);
			_start.WaitFor(() => bought || _start.Host.Server.Player.Modules.Count > 0);

			Assert.False(bought);

			Assert.Empty(_start.Host.Server.Player.Modules);
			Assert.Equal(25000, _start.Host.Server.Player.softMoney);
			Assert.Equal(1000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
		}

		[Fact]
		public void ABuyTheWalletCannotCoverFails()
		{
			_start.Host.Server.Player.softMoney = 1000;
			Player.Reload();
			_start.WaitFor(() => Player.softMoney == 1000);

			var failed = false;
			Buy().Catch(ex => failed = true);
			_start.Until(() => failed);
		}

		[Fact]
		public void ABuyTheServerRefusesFails()
		{
			// Spent on another device since: the wallet still says 25000.
			_start.Host.Server.Player.softMoney = 1000;

			var bought = false;
			var failed = false;
			Buy().Then(() => bought = true).Catch(ex => failed = true);
			_start.Until(() => bought || failed);

			Assert.False(bought);
			Assert.Empty(_start.Host.Server.Player.Modules);
		}

		[Fact]
		public void AModulePutOnAMechSlotShowsThereAfterTheServersAnswer()
		{
			var service = MenuContext.ZenjectContainer.Resolve<ModulesService>();
			var bought = false;
			Buy().Then(() => bought = true);
			_start.WaitFor(() => bought);
			var id = _start.Host.Server.Player.Modules[0].id;

			var equipped = false;
			service.Equip(id, "mech-1", 0).Then(() => equipped = true);
			Assert.Null(service.GetModuleById(id).mechId);
			_start.WaitFor(() => equipped);

			Assert.Equal("mech-1", service.GetModuleById(id).mechId);
			Assert.Equal(0, service.GetModuleById(id).slotNumber);
			Assert.Equal("mech-1", _start.Host.Server.Player.Modules[0].mechId);
		}
	}
}
