using System;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using Game.Core;
using GameUI;
using Loader;
using Solvovel.App.MVCS.Mediation;
using Tests.Core;
using Tests.Social;
using UnityEngine;
using UnityEngine.SceneManagement;
using UTests.Actions;
using Xunit;
using Zenject;

namespace Tests.Clans
{
	/// <summary>
	/// A clan is founded as the player does it, against the game server stand-in: after the start's
	/// login, the clan creation popup (served by its mediator) refuses a blank name and founds the
	/// clan with its name, tag and country.
	/// </summary>
	[Collection("Network")]
	public class CreateClanJobTests : IDisposable
	{
		private readonly GameServer.Server _server = new GameServer.Server(GameServer.Server.DefaultDataFolder);

		public CreateClanJobTests()
		{
			EngineLoop.Reset();
			GameResources.Use();
			SceneManager.SceneNames.Clear();
			SceneManager.SceneNames.AddRange(new[] { "Initialization", "Menu" });
			SceneManager.ScenePopulator = name => { };
			SceneManager.LoadScene(0);
			EngineLoop.RunFrame();
			GameApp.Running();
			_server.Start(0);
			RestApiClient.API_URL = _server.Url;
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
		}

		public void Dispose()
		{
			MenuContext.ZenjectContainer = null;
			MenuContext.CoreGameUI = null;
			MenuContext.Wallet = null;
			if (MenuContext.ClanController != null)
				MenuContext.ClanController.End();
			MenuContext.ClanController = null;
			_server.Dispose();
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
			SceneManager.ScenePopulator = null;
			SceneManager.SceneNames.Clear();
			RestApiClient.API_URL = null;
			typeof(Player).GetProperty("isLoaded").SetValue(null, false);
		}

		private static void RunFramesUntil(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
			{
				EngineLoop.RunFrame();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		/// <summary>
		/// Scene 0 signs in and opens the Menu; the menu's clan services and the popup's mediator
		/// binding stand as the menu would hold them.
		/// </summary>
		private void SignInToTheMenu()
		{
			new GameObject("AppLifeCycleController").AddComponent<Game.AppLifeCycleController>();
			new GameObject("Client").AddComponent<Client>();
			new GameObject("GarageLoader").AddComponent<GarageLoader>();
			RunFramesUntil(() => SceneManager.GetActiveScene().name == "Menu");

			SocialHangar.Start();
			MenuContext.CoreGameUI = new CoreGameUI();
			MenuContext.Wallet = new Wallet();
			MenuContext.Wallet.Deposit(new CurrencyCount(global::Price.CurrencyType.SOFT, Player.softMoney));
			MenuContext.ClanController = new ClanController();
			MenuContext.ClanController.Begin();
			RunFramesUntil(() => ClanController.ClanSettings != null && ClanController.ClanSettings.Validation != null);

			var container = new DiContainer();
			container.Bind<ClanService>().FromInstance(new ClanService());
			var binder = container.Instantiate<MediationBinder>();
			binder.Bind<CreateClanPopup, CreateClanPopupMediator>();
			container.Bind<IMediationBinder>().FromInstance(binder);
			MenuContext.ZenjectContainer = container;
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

		private static bool Press(string key)
		{
			var step = new GameObject("Step").AddComponent<ButtonClick>();
			step.testPathKey = key;
			step.startDelay = -1f;
			return step.TestAction();
		}

		[Fact]
		public void ClanIsCreatedWithANameAndACountry()
		{
			SignInToTheMenu();
			CreateClanPopup popup = CreateClanPopup.Create();
			MenuContext.ZenjectContainer.Inject(popup);
			EngineLoop.RunFrame();

			Type("CreateClanPopup.Tag", "IRN");
			Type("CreateClanPopup.Name", " ");
			popup.SelectCountry.SetCountry("DE");
			RunFramesUntil(() => popup.ClanAbbrField.State == ClanPropsFieldState.Valid);
			Assert.Equal(ClanPropsFieldState.Invalid, popup.ClanNameField.State);
			Assert.False(Press("CreateClanPopup.Create"));
			popup.OnOKButtonClick();
			EngineLoop.RunFrames(10);
			Assert.False(MenuContext.ClanController.IsClanMember);

			Type("CreateClanPopup.Name", "Iron");
			RunFramesUntil(() => popup.ClanNameField.State == ClanPropsFieldState.Valid);
			Assert.True(Press("CreateClanPopup.Create"));
			RunFramesUntil(() => popup == null);

			MyClan clan = MenuContext.ClanController.MyClanInstance;
			Assert.Equal("Iron", clan.Name);
			Assert.Equal("IRN", clan.Abbreviation);
			Assert.Equal("DE", clan.CountryFlag);
			Assert.Equal(ClanRole.Owner, clan.MyRole);
			Assert.Equal(Player.softMoney - ClanController.ClanSettings.CreateClanPrice.Soft, MenuContext.Wallet.Get(global::Price.CurrencyType.SOFT));
		}
	}
}
