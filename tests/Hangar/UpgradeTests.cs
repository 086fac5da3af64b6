using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// Upgrades after the start as example/ does it against the game server stand-in (MenuStart):
	/// the mech's upgrade, from its equip screen's button, costs its balance's soft price and, in the
	/// garage's upgrade rush, takes its rushed time; finishing it now costs the hard price the
	/// server's skip table gives the time left, in the popup opened again too; the finished
	/// mech shows its new level's stats.
	/// </summary>
	[Collection("Network")]
	public class UpgradeTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void AnUpgradeStartsAtItsCostAndItsSkipCostFollowsTheServersTable()
		{
			Assert.Equal(4000, Player.garage.GetMechInfoById("mech-1").GetUpgradeCost().Money[Price.CurrencyType.SOFT]);

			// The hangar's mech on its equip screen, its upgrade button, the popup's buy.
			MenuStart.Press("Hangar.MechView");
			_start.Until(() => UnityEngine.GameObject.Find("MechView/MechEquip/Info/Name") != null);
			_start.PressWhenShown("MechView.Upgrade");
			_start.Until(() => _start.Host.Screen().Contains("UpgradePopup(Clone)Dialog"));
			// The rushed half hour beside the plain hour crossed out.
			Assert.Contains("UpgradeTime \"Upgrade time: 1h 00m\"\n        Cross\n        PremiumTime \"Upgrade time: 30m 00s\"", _start.Host.Screen());
			_start.PressWhenShown("UpgradePopup.Buy");
			_start.Until(() => Player.softMoney != 25000 && _start.Host.Screen().Contains("Finish now"));

			var upgrading = Player.garage.GetMechInfoById("mech-1");
			Assert.Equal(25000 - 4000, Player.softMoney);
			Assert.Equal(25000 - 4000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.True(MenuContext.UpgradeController.IsUpgrading(upgrading));
			Assert.Equal(1800, Assert.Single(_start.Host.Server.Player.upgrades).upgradeTime);
			Assert.InRange(upgrading.UpgradeRestTimeSec, 1790, 1800);
			// About half an hour left: between the table's 60 s (5 hard) and 3600 s (40 hard) points,
			// 23 hard; the video button has no video.
			Assert.Equal(23, upgrading.GetUpgradeSkipCost().Money[Price.CurrencyType.HARD]);
			Assert.Contains("Skip [button, not interactable]", _start.Host.Screen());
			Assert.Contains("\"" + Localization.GetText("video_ad/not_available") + "\"", _start.Host.Screen());

			// Closed and opened again, the popup shows the running upgrade and finishes it now for the skip price.
			_start.PressWhenShown("UpgradePopup.Close");
			_start.Until(() => !_start.Host.Screen().Contains("UpgradePopup(Clone)Dialog"));
			_start.PressWhenShown("MechView.Upgrade");
			_start.Until(() => _start.Host.Screen().Contains("UpgradePopup(Clone)Dialog"));
			Assert.Contains("Text \"Finish now\"\n              Price \"23\"", _start.Host.Screen());
			MenuStart.Press("UpgradePopup.Buy");
			_start.WaitFor(() => Player.hardMoney != 150 && Player.garage.GetMechInfoById("mech-1").Level == 4);

			Assert.Equal(150 - 23, Player.hardMoney);
			Assert.Equal(4, Player.garage.GetMechInfoById("mech-1").Level);
			Assert.False(MenuContext.UpgradeController.IsUpgrading(Player.garage.GetMechInfoById("mech-1")));
			// After its level-up the popup takes the state of the new level, and closes.
			_start.PressWhenShown("UpgradePopup.Close");
			_start.Until(() => !_start.Host.Screen().Contains("UpgradePopup(Clone)Dialog"));
			// The equip screen's stats are the balance's for level 4.
			Assert.Contains("Text \"5.4K\"\n          BaseInfoPanelElement(Clone)\n            Icon\n            Text \"6 m/s\"", _start.Host.Screen());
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
	/// After the garage's upgrade rush has ended the upgrade popup shows the plain time alone.
	/// </summary>
	[Collection("Network")]
	public class UpgradeAfterTheRushTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart(host => host.Server.UpgradeRushTo = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3600000);

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void ThePopupShowsThePlainTimeAlone()
		{
			MenuContext.UpgradeController.Upgrade(Player.garage.GetMechInfoById("mech-1"), "hangar");
			_start.Until(() => _start.Host.Screen().Contains("UpgradePopup(Clone)Dialog"));

			Assert.Contains("UpgradeTime \"Upgrade time: 1h 00m\"", _start.Host.Screen());
			Assert.DoesNotContain("Cross", _start.Host.Screen());
			Assert.DoesNotContain("PremiumTime", _start.Host.Screen());
			Assert.DoesNotContain("2x", _start.Host.Screen());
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
