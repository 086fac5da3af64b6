using System;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using Tests.Offers;
using UnityEngine;
using Xunit;

namespace Tests.Equip
{
	/// <summary>
	/// A mech bought for soft currency through the mech shop (ChangeMech: MechShopView with its
	/// mediator), over the menu started as example/ does it against the game server stand-in
	/// (MenuStart): the equip screen's change button (MechView.ChangeMech) opens the shop on the
	/// slot of its mech; the shop lists the server's mechs for sale (their prefabs' MechInfo).
	/// </summary>
	[Collection("Network")]
	public class MechShopTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		private void Press(string key)
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=" + key));
		}

		/// <summary>
		/// The equip screen on mech-1 (hangar slot 0, through Hangar.MechView), its change button, then the shop's second
		/// mech for sale (Spider).
		/// </summary>
		private void PressBuyOnSpider()
		{
			Press("Hangar.MechView");
			_start.Until(() => GameObject.Find("MechView/MechEquip") != null);
			Press("MechView.ChangeMech");
			_start.Until(() => GameObject.Find("ChangeMech/Shop") != null);
			// The Shop tab (nothing in the depot): its mechs aren't the player's, so no upgrade button.
			Assert.Null(GameObject.Find("ChangeMech/Shop/Controls/Upgrade"));
			Press("MechShop.Next");
			Assert.Equal("Spider", GameObject.Find("ChangeMech/Shop/Info/Name").GetComponent<UnityEngine.UI.Text>().text);
			Press("MechShop.Buy");
		}

		[Fact]
		public void AMechBoughtForSoftCurrencyIsPaidFromTheWalletAsTheServerAnswers()
		{
			PressBuyOnSpider();
			_start.Until(() => _start.Host.Server.Player.mechs.Count == 3 && GameObject.Find("MechView/MechEquip") != null
				&& Player.garage.GetMechInfoById("mech-1").GarageSlotIndex == -1);

			var bought = Assert.Single(Player.garage.GetMechsFullInfos(), m => m.GarageSlotIndex == 0);
			Assert.Equal("Spider", bought.TypeId);
			Assert.Equal(25000 - 8000, _start.Host.Server.Player.softMoney);
			_start.Until(() => MenuContext.Wallet.Get(Price.CurrencyType.SOFT) == 25000 - 8000);
		}

		/// <summary>
		/// A text of the full info popup's info block.
		/// </summary>
		private static string FullInfo(string text)
		{
			return GameObject.Find("FullInfoPopup(Clone)/Info/" + text).GetComponent<UnityEngine.UI.Text>().text;
		}

		/// <summary>
		/// The equip screen's info button shows the hangar mech's full info (level 3), the shop's that
		/// of the mech for sale (level 1); the popup's close button closes it.
		/// </summary>
		[Fact]
		public void TheInfoButtonsShowTheMechsFullInfo()
		{
			Press("Hangar.MechView");
			_start.Until(() => GameObject.Find("MechView/MechEquip") != null);
			Press("MechView.Info");
			_start.Until(() => GameObject.Find("FullInfoPopup(Clone)/Info/Level") != null && FullInfo("Level") != "");
			Assert.Equal("Rhino", FullInfo("Name"));
			Assert.Equal("3", FullInfo("Level"));
			Press("FullInfoPopup.Close");
			_start.Until(() => GameObject.Find("FullInfoPopup(Clone)") == null);

			Press("MechView.ChangeMech");
			_start.Until(() => GameObject.Find("ChangeMech/Shop") != null);
			Press("MechShop.Info");
			_start.Until(() => GameObject.Find("FullInfoPopup(Clone)/Info/Level") != null && FullInfo("Level") != "");
			Assert.Equal("1", FullInfo("Level"));
		}

		[Fact]
		public void AMechTheWalletCannotCoverAsksTheServerNothing()
		{
			_start.Host.Server.Player.softMoney = 5000;
			Player.Reload();
			_start.Until(() => Player.isLoaded && MenuContext.Wallet.Get(Price.CurrencyType.SOFT) == 5000);
			// Paid in on another device since: the server would sell now, the wallet still says 5000.
			_start.Host.Server.Player.softMoney = 25000;

			PressBuyOnSpider();
			_start.WaitFor(() => _start.Host.Server.Player.mechs.Count > 2);

			Assert.Equal(2, _start.Host.Server.Player.mechs.Count);
			Assert.Equal(5000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.NotNull(GameObject.Find("ChangeMech/Shop"));
		}
	}
}
