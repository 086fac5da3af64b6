using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// Upgrades through the menu's upgrade service (MenuContext.UpgradeService over
	/// MenuContext.UpgradeController), after the start as example/ does it against the game server
	/// stand-in (MenuStart): the mech's upgrade costs its balance's soft price; skipping it costs
	/// the hard price the server's skip table gives the time left.
	/// </summary>
	[Collection("Network")]
	public class UpgradeTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		private IUpgradableItem Upgrade(IUpgradableItem item)
		{
			IUpgradableItem result = null;
			var answered = false;
			MenuContext.UpgradeService.StartUpgrade(item, "hangar", r => { result = r; answered = true; });
			_start.WaitFor(() => answered && Player.softMoney != 25000);
			return result;
		}

		[Fact]
		public void AnUpgradeStartsAtItsCostAndItsSkipCostFollowsTheServersTable()
		{
			var mech = Player.garage.GetMechInfoById("mech-1");
			Assert.Equal(4000, mech.GetUpgradeCost().Money[Price.CurrencyType.SOFT]);

			var upgrading = Upgrade(mech);

			Assert.NotNull(upgrading);
			Assert.Equal(25000 - 4000, Player.softMoney);
			Assert.Equal(25000 - 4000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.True(MenuContext.UpgradeController.IsUpgrading(upgrading));
			// About an hour left: the table's 3600 s point, 40 hard.
			Assert.Equal(40, upgrading.GetUpgradeSkipCost().Money[Price.CurrencyType.HARD]);

			IUpgradableItem skipped = null;
			MenuContext.UpgradeService.SkipUpgrade(upgrading, "hangar", r => skipped = r);
			_start.WaitFor(() => skipped != null && Player.hardMoney != 150);

			Assert.Equal(150 - 40, Player.hardMoney);
			Assert.Equal(4, skipped.Level);
			Assert.Equal(4, Player.garage.GetMechInfoById("mech-1").Level);
			Assert.False(MenuContext.UpgradeController.IsUpgrading(skipped));
		}

		[Fact]
		public void AnUpgradeTheServerFindsUnpaidIsDroppedWithoutAnErrorPopup()
		{
			// Spent on another device since the start: the wallet still shows 25 000.
			_start.Host.Server.Player.softMoney = 1000;
			IUpgradableItem result = Player.garage.GetMechInfoById("mech-1");
			var answered = false;

			MenuContext.UpgradeService.StartUpgrade(result, "hangar", r => { result = r; answered = true; });
			_start.WaitFor(() => answered);
			_start.WaitFor(() => _start.Host.Screen().Contains("popup:"));

			Assert.Null(result);
			Assert.Equal(1000, _start.Host.Server.Player.softMoney);
			Assert.Empty(_start.Host.Server.Player.upgrades);
			Assert.DoesNotContain("popup:", _start.Host.Screen());
		}
	}

	/// <summary>
	/// The menu's upgrade controller takes the upgrades the player had when the menu opens.
	/// </summary>
	[Collection("Network")]
	public class UpgradeOnMenuStartTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart(host =>
		{
			// Started on another device a minute ago.
			host.Server.Player.upgrades = new Collection<UpgradeResponse>
			{
				new UpgradeResponse { type = UpgradeType.MECH, itemId = "mech-1", nextLevel = 4, displayLevel = 4, upgradeTime = 3600,
					startTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000 }
			};
		});

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void AnUpgradeRunningWhenTheMenuOpensIsWatched()
		{
			var mech = Player.garage.GetMechInfoById("mech-1");

			Assert.True(MenuContext.UpgradeController.IsUpgrading(mech));
			Assert.Equal("mech-1", MenuContext.UpgradeController.CurrentUpgrade.Id);
			Assert.True(MenuContext.UpgradeController.HasOtherUpgrade(Player.garage.GetMechInfoById("mech-2")));
		}
	}
}
