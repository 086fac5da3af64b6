using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using Tests.Core;
using Tests.Social;
using UI_2._0.Specials.Clan;
using UnityEngine;
using UnityEngine.UI;
using UTests.Actions;
using Xunit;
using ClanPrice = BattleMechs.Client.Api.V1.Clans.Price;

namespace Tests.Clans
{
	/// <summary>
	/// The clan's country is changed in the shipped country popup: the countries are listed, a new
	/// one shows its price, and choosing it changes the clan's country at that price and closes the
	/// popup.
	/// </summary>
	[Collection("Network")]
	public class ChangeClanCountryPopupTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();

		public ChangeClanCountryPopupTests()
		{
			GameResources.Use();
			MenuContext.CoreGameUI = new CoreGameUI();
			_hangar.Answers[Routing.Clans.Settings] = new GetClanSettingsResponse { ChangeCountryPrice = new ClanPrice { Hard = 50 } };
			MenuContext.ClanController = new ClanController();
			MenuContext.ClanController.FetchSettings();
			EngineLoop.RunUntil(() => ApplicationContext.HangarClient.Connected && ClanController.ClanSettings != null && ClanController.ClanSettings.ChangeCountryPrice != null && ClanController.ClanSettings.ChangeCountryPrice.Hard == 50, 300);
			MenuContext.ClanController.ApplyMyClan(new ClanWithParticipants { Id = 3, Name = "Iron", CountryFlag = "FR" }, "me");
			MenuContext.Wallet = new Wallet();
			MenuContext.Wallet.Deposit(new CurrencyCount(global::Price.CurrencyType.HARD, 80));
		}

		public void Dispose()
		{
			MenuContext.Wallet = null;
			MenuContext.ClanController = null;
			MenuContext.CoreGameUI = null;
			_hangar.Dispose();
		}

		[Fact]
		public void NewCountryIsChosenAtItsPrice()
		{
			_hangar.CommandTypes[Routing.Clans.ChangeProperties] = typeof(ChangeClanPropertiesCommand);
			_hangar.Answers[Routing.Clans.ChangeProperties] = new BeanWithInt(0);
			ChangeClanCountryPopup.Create();
			EngineLoop.RunFrame();
			var popup = Object.FindObjectOfType<ChangeClanCountryPopup>();
			var items = popup.transform.Find("List").Cast<Transform>().Where(item => item.gameObject.activeSelf).ToList();
			Assert.Equal(3, items.Count);

			var flags = Resources.Load<FlagIconCollection>("UI/Clans/FlagIcons");
			popup.OnCountrySelected(flags.GetIconInfo("DE"));
			Assert.Equal("50", popup.transform.Find("Change/Price/Amount").GetComponent<Text>().text);
			var change = new GameObject("Step").AddComponent<ButtonClick>();
			change.testPathKey = "ChangeClanCountryPopup.Change";
			change.startDelay = -1f;
			Assert.True(change.TestAction());
			EngineLoop.RunUntil(() => popup == null, 300);

			Assert.True(popup == null);
			Assert.Equal("DE", ((ChangeClanPropertiesCommand)_hangar.Sent[Routing.Clans.ChangeProperties]).CountryFlag);
			Assert.Equal("DE", MenuContext.ClanController.MyClanInstance.CountryFlag);
			Assert.Equal(30, MenuContext.Wallet.Get(global::Price.CurrencyType.HARD));
		}
	}
}
