using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The sale popups (SalePopupView, SaleConfirmationPopupView and their mediators) on the shipped
	/// views, after the start as example/ does it against the game server stand-in (MenuStart): a spare weapon
	/// sells for its price; one the server won't sell brings the error popup saying why.
	/// </summary>
	[Collection("Network")]
	public class SaleTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public SaleTests()
		{
			// A spare gun on the server's side since the start: the game's full reload brings it.
			_start.Host.Server.Player.equipment = new Collection<Equipment>
			{
				new Equipment { id = "gun-1", itemId = "Gun", level = 1, rank = 1, slotNumber = -1, SellPrice = new IdWithLong { id = "SOFT", value = 1200 } }
			};
			Player.Reload();
			_start.WaitFor(() => Player.isLoaded && Player.equipment.GetEquipmentById("gun-1") != null);
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		/// <summary>
		/// Asks to sell the gun as the hangar's sell button does, and confirms.
		/// </summary>
		private void SellTheGun()
		{
			MenuContext.ShowSalePopupSignal.Dispatch(new List<ISellableItem> { Player.equipment.GetEquipmentById("gun-1") });
			_start.WaitFor(() => _start.Host.Screen().Contains("SalePopup"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=SalePopup.Ok"));
			_start.WaitFor(() => _start.Host.Screen().Contains("SaleConfirmationPopup"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=SaleConfirmationPopup.Sell"));
		}

		[Fact]
		public void ASpareWeaponSellsForItsPrice()
		{
			SellTheGun();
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
			_start.Host.Server.Player.equipment[0].mechId = "mech-1";
			_start.Host.Server.Player.equipment[0].slotNumber = 0;
			SellTheGun();
			_start.WaitFor(() => _start.Host.Screen().Contains("popup:"));

			Assert.Contains(Localization.LocalizeFormat("hangar/sell/error/ITEM_IS_EQUIPPED", Localization.Localize("hangar/sell/item")), _start.Host.Screen());
			Assert.Equal(25000, Player.softMoney);
			Assert.NotNull(Player.equipment.GetEquipmentById("gun-1"));
		}
	}
}
