using System;
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Example;
using Game.Core;
using Game.Localization;
using Game.Mail;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The sale popups (SalePopupView, SaleConfirmationPopupView and their mediators) on the shipped
	/// views, after the start as example/ does it against the game server stand-in: a spare weapon
	/// sells for its price; one the server won't sell brings the error popup saying why.
	/// </summary>
	[Collection("Network")]
	public class SaleTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "sale-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Host _host;

		public SaleTests()
		{
			EngineLoop.Reset();
			// Earlier tests' mail subscribers go with their objects.
			MailMessenger.ClearSubscribers();
			Tests.Core.GameApp.Running();
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
			_host = new Host(_folder, 0, null);
			// The mechs' and equipment's configs, as the hangar's tests load them (no scene of the host holds the asset).
			Resources.Load("Providers/ActorConfigProvider");
			Resources.Load("Providers/EquipmentConfigProvider");
			_host.Server.Player.equipment = new Collection<Equipment>
			{
				new Equipment { id = "gun-1", itemId = "Gun", level = 1, rank = 1, slotNumber = -1, SellPrice = new IdWithLong { id = "SOFT", value = 1200 } }
			};
		}

		public void Dispose()
		{
			_host.Dispose();
			SceneManager.ScenePopulator = null;
			RestApiClient.API_URL = null;
			typeof(Player).GetProperty("isLoaded").SetValue(null, false);
			Directory.Delete(_folder, true);
		}

		private void WaitFor(Func<bool> done)
		{
			for (int i = 0; i < 300 && !done(); i++)
				_host.RunFrame();
		}

		/// <summary>
		/// Starts, then asks to sell the gun as the hangar's sell button does, and confirms.
		/// </summary>
		private void SellTheGun()
		{
			_host.Start();
			WaitFor(() => SceneManager.GetActiveScene().name == Host.MenuScene && Player.isLoaded);
			MenuContext.ShowSalePopupSignal.Dispatch(new List<ISellableItem> { Player.equipment.GetEquipmentById("gun-1") });
			WaitFor(() => _host.Screen().Contains("SalePopup"));
			Assert.EndsWith(": passed", _host.RunStep("ButtonClick testPathKey=SalePopup.Ok"));
			WaitFor(() => _host.Screen().Contains("SaleConfirmationPopup"));
			Assert.EndsWith(": passed", _host.RunStep("ButtonClick testPathKey=SaleConfirmationPopup.Sell"));
		}

		[Fact]
		public void ASpareWeaponSellsForItsPrice()
		{
			SellTheGun();
			WaitFor(() => Player.equipment.GetEquipmentById("gun-1") == null);

			Assert.Null(Player.equipment.GetEquipmentById("gun-1"));
			Assert.Equal(25000 + 1200, Player.softMoney);
			Assert.Equal(25000 + 1200, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.DoesNotContain("SaleConfirmationPopup", _host.Screen());
		}

		[Fact]
		public void AWeaponTheServerWontSellSaysWhy()
		{
			// Put on a mech on the server's side (another device) since the player loaded.
			_host.Start();
			WaitFor(() => SceneManager.GetActiveScene().name == Host.MenuScene && Player.isLoaded);
			_host.Server.Player.equipment[0].mechId = "mech-1";
			_host.Server.Player.equipment[0].slotNumber = 0;
			MenuContext.ShowSalePopupSignal.Dispatch(new List<ISellableItem> { Player.equipment.GetEquipmentById("gun-1") });
			WaitFor(() => _host.Screen().Contains("SalePopup"));
			Assert.EndsWith(": passed", _host.RunStep("ButtonClick testPathKey=SalePopup.Ok"));
			WaitFor(() => _host.Screen().Contains("SaleConfirmationPopup"));
			Assert.EndsWith(": passed", _host.RunStep("ButtonClick testPathKey=SaleConfirmationPopup.Sell"));
			WaitFor(() => _host.Screen().Contains("popup:"));

			Assert.Contains(Localization.LocalizeFormat("hangar/sell/error/ITEM_IS_EQUIPPED", Localization.Localize("hangar/sell/item")), _host.Screen());
			Assert.Equal(25000, Player.softMoney);
			Assert.NotNull(Player.equipment.GetEquipmentById("gun-1"));
		}
	}
}
