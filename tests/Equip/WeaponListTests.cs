using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using GameUI;
using MVCS.View.MechEquip;
using Tests.Offers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Equip
{
	/// <summary>
	/// A mech's weapon slot changed through the game's screens, over the menu started as example/
	/// does it against the game server stand-in (MenuStart): the equip screen's slot
	/// (MechView.Slot0) opens the weapon list (ChangeEquipmentSignal), whose buy, equip (unequip for
	/// the slot's item) and upgrade buttons go through the wallet and the server; back on the equip
	/// screen the slot shows the server's answer; a spare weapon is sold from the list (the sale
	/// popups); the equip screen's arrows show the other mechs' slots.
	/// </summary>
	[Collection("Network")]
	public class WeaponListTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		/// <summary>
		/// The equip screen on mech-1 (the hangar's first mech, through Hangar.MechView), then its slot 0.
		/// </summary>
		private void OpenWeaponList()
		{
			Press("Hangar.MechView");
			_start.Until(() => GameObject.Find("MechView/MechEquip/Info/Name") != null);
			Press("MechView.Slot0");
			_start.Until(() => GameObject.Find("WeaponEquipment/Strip") != null);
		}

		private void Press(string key)
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=" + key));
		}

		private void BackToTheSlot()
		{
			Press("WeaponList.Back");
			_start.Until(() => GameObject.Find("MechView/MechEquip") != null);
		}

		private static EquipmentSlotButton Slot0
		{
			get { return GameObject.Find("MechView/MechEquip/Weapons/Slot0").GetComponent<EquipmentSlotButton>(); }
		}

		private void BuyAGunIntoTheSlot()
		{
			OpenWeaponList();
			BuyTheShopsGun();
		}

		/// <summary>
		/// The shop's gun bought on the weapon list into slot 0 (in the Rockets' place), once the garage has the server's answer.
		/// </summary>
		private void BuyTheShopsGun()
		{
			Press("WeaponList.ShopTab");
			Press("WeaponList.Buy");
			_start.Until(() => _start.Host.Server.Player.equipment.Count == 2
				&& Player.garage.GetMechInfoById("mech-1").GetEquipmentInSlot(0).TypeId == "Gun");
		}

		/// <summary>
		/// The list's entry of a level 1 item as the screen shows it, marked equipped or not.
		/// </summary>
		private static string Entry(string name, bool equipped)
		{
			return (equipped ? "#equippedLabel" : "#icon") + "\n            #equipNameLevelLabel\n              Name \"" + name + "\"\n              Level \"1\"";
		}

		/// <summary>
		/// The player's Rockets in Rhino's slot 0: the list opens on them (the storage tab), a gun
		/// bought takes their place, and equipped again (the toggle button of an item with no
		/// upgrade) they stand in the slot.
		/// </summary>
		[Fact]
		public void TheSlotsRocketsGiveWayToABoughtGunAndEquippedAgainStandInTheSlot()
		{
			OpenWeaponList();
			Assert.Contains(Entry("Rockets", true), _start.Host.Screen());

			BuyTheShopsGun();
			_start.Until(() => _start.Host.Screen().Contains(Entry("Rockets", false)) && _start.Host.Screen().Contains(Entry("Gun", true)));

			Press("WeaponList.Next");
			Press("WeaponList.Toggle");
			_start.Until(() => _start.Host.Screen().Contains(Entry("Rockets", true)) && _start.Host.Screen().Contains(Entry("Gun", false)));
			// The list stays on the Rockets: their button takes them off.
			Assert.Contains("#toggleEquipmentButton [button]\n              Simple\n                Text \"Unequip\"", _start.Host.Screen());
			Assert.Equal("mech-1", _start.Host.Server.Player.equipment[0].mechId);
			BackToTheSlot();
			_start.Until(() => Slot0.Item != null);
			Assert.Equal("item-rockets-1", Slot0.Item.Id);
			Assert.Null(GameObject.Find("MechView/MechEquip/Weapons/Slot0/Empty"));
		}

		[Fact]
		public void AWeaponBoughtForSoftIntoTheSlotShowsThereAfterTheServersAnswer()
		{
			BuyAGunIntoTheSlot();
			Assert.Equal(25000 - 2000, _start.Host.Server.Player.softMoney);
			_start.Until(() => MenuContext.Wallet.Get(Price.CurrencyType.SOFT) == 25000 - 2000);

			BackToTheSlot();
			_start.Until(() => Slot0.Item != null);
			Assert.Equal(_start.Host.Server.Player.equipment[1].id, Slot0.Item.Id);
		}

		/// <summary>
		/// The bought gun's upgrade opens the popup on the weapon list: to level 2, for the type's
		/// 1 500 soft and 10 minutes (5 in the garage's upgrade rush); opened again, it finishes it.
		/// </summary>
		[Fact]
		public void ABoughtWeaponsUpgradeShowsThePopupOnTheListWithItsPriceAndTime()
		{
			BuyAGunIntoTheSlot();
			Press("WeaponList.Upgrade");
			_start.Until(() => _start.Host.Screen().Contains("UpgradePopup(Clone)Dialog"));

			var screen = _start.Host.Screen();
			Assert.Contains("Caption \"Upgrade <color=#FFFFFF>Gun</color> to level 2\"", screen);
			Assert.Contains("Price \"1 500\"", screen);
			Assert.Contains("UpgradeTime \"Upgrade time: 10m 00s\"\n        Cross\n        PremiumTime \"Upgrade time: 5m 00s\"", screen);
			Assert.NotNull(GameObject.Find("WeaponEquipment/Strip"));

			// Started, closed and opened again on the list, the popup finishes the running upgrade for hard.
			Press("UpgradePopup.Buy");
			_start.Until(() => _start.Host.Screen().Contains("Finish now"));
			Press("UpgradePopup.Close");
			Press("WeaponList.Upgrade");
			_start.Until(() => _start.Host.Screen().Contains("Finish now"));
			Press("UpgradePopup.Buy");
			_start.Until(() => Player.equipment.GetEquipmentById(_start.Host.Server.Player.equipment[1].id).Level == 2);
			Assert.True(Player.hardMoney < 150);
		}

		/// <summary>
		/// The equip button of the item in the slot ("Unequip") takes it off: the server's mech and
		/// the equip screen's slot are empty.
		/// </summary>
		[Fact]
		public void TheSlotsWeaponUnequippedLeavesTheSlotEmpty()
		{
			BuyAGunIntoTheSlot();
			var gun = _start.Host.Server.Player.equipment[1];
			Press("WeaponList.Equip");
			_start.Until(() => gun.mechId == null && Player.garage.GetMechInfoById("mech-1").GetEquipmentInSlot(0) == null);

			Assert.Equal(-1, gun.slotNumber);
			Assert.Empty(_start.Host.Server.Player.mechs[0].slots);
			BackToTheSlot();
			Assert.Null(Slot0.Item);
			Assert.NotNull(GameObject.Find("MechView/MechEquip/Weapons/Slot0/Empty"));
		}

		[Fact]
		public void AWeaponOfTheStorageEquippedIntoTheSlotShowsThereAfterTheServersAnswer()
		{
			_start.Host.Server.Player.equipment = new Collection<Equipment>
			{
				new Equipment { id = "gun-1", itemId = "Gun", level = 1, rank = 1, slotNumber = -1 }
			};
			Player.Reload();
			_start.Until(() => Player.isLoaded && Player.equipment.GetEquipmentById("gun-1") != null);

			OpenWeaponList();
			Press("WeaponList.Equip");
			_start.Until(() => _start.Host.Server.Player.equipment[0].mechId == "mech-1");
			BackToTheSlot();
			_start.Until(() => Slot0.Item != null);
			Assert.Equal("gun-1", Slot0.Item.Id);
			Assert.Equal(25000, _start.Host.Server.Player.softMoney);
		}

		/// <summary>
		/// The equip screen's arrows turn its mech list: Next shows the hangar's second mech (Spider,
		/// its gun in slot 0), Prev the first (Rhino, its Rockets in slot 0) again.
		/// </summary>
		[Fact]
		public void TheEquipScreensArrowsShowTheNextMechAndThePreviousOne()
		{
			_start.Host.Server.Player.equipment.Add(new Equipment { id = "gun-1", itemId = "Gun", level = 1, rank = 1, mechId = "mech-2", slotNumber = 0 });
			_start.Host.Server.Player.mechs[1].slots = new List<SlotsKeyValuePair>
			{
				new SlotsKeyValuePair { key = 0, value = new IdWithType { id = "gun-1", typeId = "Gun", level = 1, rank = 1 } }
			};
			Player.Reload();
			_start.Until(() => Player.isLoaded && Player.garage.GetMechInfoById("mech-2").GetEquipmentInSlot(0) != null);
			Press("Hangar.MechView");
			_start.Until(() => GameObject.Find("MechView/MechEquip/Info/Name") != null);
			var name = GameObject.Find("MechView/MechEquip/Info/Name").GetComponent<Text>();

			Press("MechView.Next");
			Assert.Equal("Spider", name.text);
			Assert.Equal("gun-1", Slot0.Item.Id);
			Press("MechView.Prev");
			Assert.Equal("Rhino", name.text);
			Assert.Equal("item-rockets-1", Slot0.Item.Id);
		}

		/// <summary>
		/// The shop's gun shows the server's stats and tags: briefly its preview stats and four tag
		/// icons with the "more" mark for the fifth; in detail (the view mode button) all of them with
		/// their localized texts.
		/// </summary>
		[Fact]
		public void AWeaponsStatsAndTagsShowBrieflyAndInDetail()
		{
			OpenWeaponList();
			Press("WeaponList.ShopTab");
			_start.Until(() => GameObject.Find("WeaponEquipment/Strip/#controls/#stats/Brief/StatInfoPanelBrief(Clone)") != null);
			Assert.Equal("120", GameObject.Find("WeaponEquipment/Strip/#controls/#stats/Brief/StatInfoPanelBrief(Clone)/Value").GetComponent<Text>().text);
			var briefTags = GameObject.Find("WeaponEquipment/Strip/#controls/#tags/Brief").transform;
			Assert.Equal(5, briefTags.childCount);
			Assert.Equal("TagInfoPanelMore(Clone)", briefTags.GetChild(4).name);

			Press("WeaponList.ViewMode");
			var screen = _start.Host.Screen();
			Assert.Contains("Value \"1.5 " + Localization.Localize("sec") + "\"", screen);
			Assert.Contains("Header \"" + Localization.Localize("ammo") + "\"", screen);
			Assert.Null(GameObject.Find("WeaponEquipment/Strip/#controls/#tags/Brief"));
		}

		[Fact]
		public void AWeaponTheWalletCannotCoverAsksTheServerNothing()
		{
			_start.Host.Server.Player.softMoney = 1500;
			Player.Reload();
			_start.Until(() => Player.isLoaded && MenuContext.Wallet.Get(Price.CurrencyType.SOFT) == 1500);
			// Paid in on another device since: the server would sell now, the wallet still says 1500.
			_start.Host.Server.Player.softMoney = 25000;

			OpenWeaponList();
			Press("WeaponList.ShopTab");
			Press("WeaponList.Buy");
			_start.WaitFor(() => _start.Host.Server.Player.equipment.Count > 1);

			Assert.Single(_start.Host.Server.Player.equipment);
			Assert.Equal(1500, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.NotNull(GameObject.Find("WeaponEquipment/Strip"));
		}

		/// <summary>
		/// A spare gun held since the start, its sale asked on the weapon list and confirmed. A gun
		/// in the slot and Spider in the depot: no hangar mech has a free slot it could take (the
		/// game's own rule against selling it).
		/// </summary>
		private void SellASpareGun(Action beforeTheSale)
		{
			_start.Host.Server.Player.equipment = new Collection<Equipment>
			{
				new Equipment { id = "gun-0", itemId = "Gun", level = 2, rank = 1, mechId = "mech-1", slotNumber = 0 },
				new Equipment { id = "gun-1", itemId = "Gun", level = 1, rank = 1, slotNumber = -1, SellPrice = new IdWithLong { id = "SOFT", value = 1200 } }
			};
			_start.Host.Server.Player.mechs[1].hangarSlot = -1;
			Player.Reload();
			_start.Until(() => Player.isLoaded && Player.equipment.GetEquipmentById("gun-1") != null);
			beforeTheSale();

			OpenWeaponList();
			// The slot's gun first, then the spare one.
			Press("WeaponList.Next");
			Press("WeaponList.Sell");
			Press("SalePopup.Ok");
			Press("SaleConfirmationPopup.Sell");
		}

		[Fact]
		public void ASpareWeaponSellsForItsPrice()
		{
			SellASpareGun(() => { });
			_start.WaitFor(() => Player.equipment.GetEquipmentById("gun-1") == null);

			Assert.Null(Player.equipment.GetEquipmentById("gun-1"));
			Assert.Equal(25000 + 1200, Player.softMoney);
			Assert.Equal(25000 + 1200, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.DoesNotContain("SaleConfirmationPopup", _start.Host.Screen());
		}

		[Fact]
		public void AWeaponTheServerWontSellSaysWhy()
		{
			// Put on a mech on the server's side (another device) since the player loaded.
			SellASpareGun(() =>
			{
				_start.Host.Server.Player.equipment[1].mechId = "mech-1";
				_start.Host.Server.Player.equipment[1].slotNumber = 1;
			});
			_start.WaitFor(() => _start.Host.Screen().Contains("popup:"));

			Assert.Contains(Localization.LocalizeFormat("hangar/sell/error/ITEM_IS_EQUIPPED", Localization.Localize("hangar/sell/item")), _start.Host.Screen());
			Assert.Equal(25000, Player.softMoney);
			Assert.NotNull(Player.equipment.GetEquipmentById("gun-1"));
		}
	}
}
