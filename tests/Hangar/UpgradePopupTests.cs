using System;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The upgrade popup (MVCS UpgradePopup with its mediator) on the shipped view, opened by
	/// MenuContext.UpgradeController after the start as example/ does it against the game server
	/// stand-in (MenuStart), for a spare gun.
	/// </summary>
	[Collection("Network")]
	public class UpgradePopupTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public UpgradePopupTests()
		{
			// A spare gun on the server's side since the start: the game's full reload brings it.
			_start.Host.Server.Player.equipment = new Collection<Equipment>
			{
				new Equipment { id = "gun-1", itemId = "Gun", level = 1, rank = 1, slotNumber = -1, softUpgradeCost = 1500, upgradeTime = 600 }
			};
			Player.Reload();
			_start.WaitFor(() => Player.isLoaded && Player.equipment.GetEquipmentById("gun-1") != null);
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void AnUpgradeWhileAnotherRunsOffersToSkipTheRunningOneFirst()
		{
			var mechUpgraded = false;
			MenuContext.UpgradeService.StartUpgrade(Player.garage.GetMechInfoById("mech-1"), "hangar", r => mechUpgraded = r != null);
			_start.WaitFor(() => mechUpgraded);
			MenuContext.UpgradeController.Upgrade(Player.equipment.GetEquipmentById("gun-1"), "hangar");
			_start.WaitFor(() => _start.Host.Screen().Contains("UpgradePopup"));

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=UpgradePopup.Buy"));
			_start.WaitFor(() => _start.Host.Screen().Contains("UniversalPopup"));
			Assert.DoesNotContain("UpgradePopup", _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=UniversalPopup.Ok"));
			_start.WaitFor(() => Player.hardMoney != 150 && _start.Host.Screen().Contains("UpgradePopup"));

			// The mech's rushed half hour was skipped for the table's 23 hard; the gun's upgrade is offered again.
			Assert.Equal(150 - 23, Player.hardMoney);
			Assert.Equal(4, Player.garage.GetMechInfoById("mech-1").Level);
			Assert.Contains("UpgradePopup", _start.Host.Screen());
			Assert.Equal(25000 - 4000, Player.softMoney);
		}

		[Fact]
		public void AnUpgradeWhoseTimeRunsOutIsFetchedAndShownFinished()
		{
			// A cannon's one-second upgrade (its level 2 is no rank's end).
			_start.Host.Server.Player.equipment.Add(new Equipment { id = "cannon-1", itemId = "Cannon", level = 1, rank = 1, slotNumber = -1, upgradeTime = 1, RushUpgradeTime = 1 });
			Player.Reload();
			_start.WaitFor(() => Player.isLoaded && Player.equipment.GetEquipmentById("cannon-1") != null);
			IUpgradableItem upgrading = null;
			MenuContext.UpgradeService.StartUpgrade(Player.equipment.GetEquipmentById("cannon-1"), "hangar", r => upgrading = r);
			_start.WaitFor(() => upgrading != null);
			Assert.DoesNotContain("UpgradePopup", _start.Host.Screen());

			System.Threading.Thread.Sleep(1200);
			_start.WaitFor(() => _start.Host.Screen().Contains("UpgradePopup"));

			Assert.Contains("UpgradePopup", _start.Host.Screen());
			Assert.Equal(2, Player.equipment.GetEquipmentById("cannon-1").Level);
			Assert.Null(MenuContext.UpgradeController.CurrentUpgrade);
		}

		[Fact]
		public void AnItemAtItsRanksEndIsPromotedThroughThePromotionPopup()
		{
			// A second gun at the top level of its rank.
			_start.Host.Server.Player.equipment.Add(new Equipment { id = "gun-2", itemId = "Gun", level = 2, rank = 1, displayLevel = 2, slotNumber = -1,
				softUpgradeCost = 2500, upgradeTime = 900, RushUpgradeTime = 450, nextUpgradeRank = true });
			Player.Reload();
			_start.WaitFor(() => Player.isLoaded && Player.equipment.GetEquipmentById("gun-2") != null);

			MenuContext.UpgradeController.Upgrade(Player.equipment.GetEquipmentById("gun-2"), "hangar");
			_start.WaitFor(() => _start.Host.Screen().Contains("PromotionPopup"));
			Assert.DoesNotContain("UpgradePopup", _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=PromotionPopup.Promote"));
			_start.WaitFor(() => Player.softMoney != 25000 && !_start.Host.Screen().Contains("PromotionPopup"));

			Assert.Equal(25000 - 2500, Player.softMoney);
			Assert.DoesNotContain("PromotionPopup", _start.Host.Screen());
			var upgrade = Assert.Single(_start.Host.Server.Player.upgrades);
			Assert.Equal(2, upgrade.nextRank);
			Assert.Equal(1, upgrade.nextLevel);
		}

		/// <summary>
		/// Through the screens' buttons: the weapon list's promote button, then the promotion popup's stats button.
		/// </summary>
		[Fact]
		public void ThePromotionPopupsStatsButtonListsTheDamageAtTheNextRank()
		{
			// Only a gun at the top level of its rank, spare: the weapon list offers its promotion.
			_start.Host.Server.Player.equipment = new Collection<Equipment>
			{
				new Equipment { id = "gun-2", itemId = "Gun", level = 2, rank = 1, displayLevel = 2, slotNumber = -1, nextUpgradeRank = true }
			};
			Player.Reload();
			_start.WaitFor(() => Player.isLoaded && Player.equipment.GetEquipmentById("gun-2") != null);
			foreach (var key in new[] { "Hangar.MechView", "MechView.Slot0", "WeaponList.Promote", "PromotionPopup.Stats" })
				Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=" + key));
			_start.Until(() => _start.Host.Screen().Contains("PromotionStatsListPopup(Clone)Dialog"));

			// The balance's damage of a particle: 14 now, 18 at rank 2's top level.
			Assert.Contains("\"" + Localization.GetText("hangar/stat/damage") + ": 14 > 18\"", _start.Host.Screen());
			Assert.DoesNotContain("PromotionPopup(Clone)", _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=PromotionStatsListPopup.Close"));
			_start.Until(() => !_start.Host.Screen().Contains("PromotionStatsListPopup"));
		}
	}
}
