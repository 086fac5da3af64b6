using System;
using Game.Core;
using GameUI;
using Tests.Offers;
using UI_2._0.Specials.Clan;
using UnityEngine;
using UTests.Actions;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// A clan is founded as the player does it, against the game server stand-in: after the start's
	/// login, the clan screen's create button opens the clan creation popup (served by its
	/// mediator), which refuses a blank name and founds the clan with its name, tag and the country
	/// chosen in the country popup its country widget opens.
	/// </summary>
	[Collection("Network")]
	public class CreateClanJobTests : IDisposable
	{
		// The game started as example/ starts it, up to the Menu with the stand-in's player.
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		/// <summary>
		/// One of the UI test steps that example/ reads: typing into the input field of the key.
		/// </summary>
		private static void Type(string key, string text)
		{
			var step = new GameObject("Step").AddComponent<AddTextToInputField>();
			step.testPathKey = key;
			step.inputValue = text;
			step.startDelay = -1f;
			Assert.True(step.TestAction());
		}

		private static string ShortName(CountryListItemRenderer row)
		{
			return row.transform.Find("ShortName").GetComponent<UnityEngine.UI.Text>().text;
		}

		[Fact]
		public void ClanIsCreatedWithANameAndACountry()
		{
			_start.Until(() => PhotonNetwork.connectionStateDetailed == PeerState.Joined && ClanController.ClanSettings != null && ClanController.ClanSettings.Validation != null);
			// The hangar's clan button opens the clan screen; its create button opens the popup.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Clans"));
			_start.PressWhenShown("Clan.Create");
			EngineLoop.RunFrame();
			CreateClanPopup popup = UnityEngine.Object.FindObjectOfType<CreateClanPopup>();

			Type("CreateClanPopup.Tag", "IRN");
			Type("CreateClanPopup.Name", " ");
			// The country, chosen in the popup of the country widget.
			Assert.True(MenuStart.Press("CreateClanPopup.Country"));
			SelectCountryPopup countries = UnityEngine.Object.FindObjectOfType<SelectCountryPopup>();
			Assert.Equal(new[] { "US", "FR", "DE" }, System.Array.ConvertAll(countries.GetComponentsInChildren<CountryListItemRenderer>(), ShortName));
			System.Array.Find(countries.GetComponentsInChildren<CountryListItemRenderer>(), r => ShortName(r) == "DE").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			Assert.True(MenuStart.Press("SelectCountryPopup.Ok"));
			Assert.Equal("DE", popup.SelectCountry.SelectedCountryName);
			_start.Until(() => popup.ClanAbbrField.State == ClanPropsFieldState.Valid);
			Assert.Equal(ClanPropsFieldState.Invalid, popup.ClanNameField.State);
			Assert.False(MenuStart.Press("CreateClanPopup.Create"));
			popup.OnOKButtonClick();
			EngineLoop.RunFrames(10);
			Assert.False(MenuContext.ClanController.IsClanMember);

			Type("CreateClanPopup.Name", "Iron");
			_start.Until(() => popup.ClanNameField.State == ClanPropsFieldState.Valid);
			Assert.True(MenuStart.Press("CreateClanPopup.Create"));
			_start.Until(() => popup == null);

			MyClan clan = MenuContext.ClanController.MyClanInstance;
			Assert.Equal("Iron", clan.Name);
			Assert.Equal("IRN", clan.Abbreviation);
			Assert.Equal("DE", clan.CountryFlag);
			Assert.Equal(ClanRole.Owner, clan.MyRole);
			Assert.Equal(Player.softMoney - ClanController.ClanSettings.CreateClanPrice.Soft, MenuContext.Wallet.Get(global::Price.CurrencyType.SOFT));
			// The screen turns to the clan's own tab.
			_start.Until(() => GameObject.Find("Clan/Part/View/MyClanLeft(Clone)/Name") != null && GameObject.Find("Clan/Part/View/MyClanLeft(Clone)/Name").GetComponent<UnityEngine.UI.Text>().text == "Iron");
		}
	}
}
