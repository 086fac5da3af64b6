using System;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using GameUI;
using Game.Localization;
using Loader;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Boot
{
	/// <summary>
	/// The start's login against the game server stand-in: scene 0's GarageLoader signs in, loads
	/// the garage and the player, then opens the Menu; a refused login shows the error and stays.
	/// </summary>
	[Collection("Network")]
	public class LoginTests : IDisposable
	{
		private readonly GameServer.Server _server = new GameServer.Server(GameServer.Server.DefaultDataFolder);

		public LoginTests()
		{
			UnityEngine.EngineLoop.Reset();
			SceneManager.SceneNames.Clear();
			SceneManager.SceneNames.AddRange(new[] { "Initialization", "Menu" });
			SceneManager.ScenePopulator = name => { };
			SceneManager.LoadScene(0);
			UnityEngine.EngineLoop.RunFrame();
			Tests.Core.GameApp.Running();
			_server.Start(0);
			RestApiClient.API_URL = _server.Url;
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
		}

		public void Dispose()
		{
			_server.Dispose();
			SceneManager.ScenePopulator = null;
			SceneManager.SceneNames.Clear();
			RestApiClient.API_URL = null;
			// The game never signs out: the loaded player is forgotten for the tests that follow.
			typeof(Player).GetProperty("isLoaded").SetValue(null, false);
		}

		/// <summary>
		/// Scene 0's objects that sign in: the app's state keeper, the loader and the client that runs
		/// the requests.
		/// </summary>
		private static void StartSceneZero()
		{
			new GameObject("AppLifeCycleController").AddComponent<Game.AppLifeCycleController>();
			new GameObject("Client").AddComponent<Client>();
			new GameObject("GarageLoader").AddComponent<GarageLoader>();
		}

		private static void RunFramesUntil(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
			{
				UnityEngine.EngineLoop.RunFrame();
				Thread.Sleep(5);
			}
		}

		[Fact]
		public void TheLoginLoadsTheStandInsPlayerAndOpensTheMenu()
		{
			string loadedName = null;
			Action loaded = () => loadedName = Player.name;
			Player.playerLoadedEvent += loaded;
			try
			{
				StartSceneZero();
				RunFramesUntil(() => SceneManager.GetActiveScene().name == "Menu");
			}
			finally
			{
				Player.playerLoadedEvent -= loaded;
			}

			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
			Assert.Equal(_server.Player.name, loadedName);
			Assert.Equal(_server.Player.id, AbstractResource.PlayerId);
			Assert.Equal(_server.Player.softMoney, Player.softMoney);
			Assert.Equal(_server.Player.hardMoney, Player.hardMoney);
			Assert.Equal(_server.Player.mechs.ConvertAll(m => m.itemId), Player.serverPlayerData.mechs.ConvertAll(m => m.itemId));
			Assert.Equal(3, ShopMechsService.GetServerMechTypes().Count);
		}

		[Fact]
		public void ARefusedLoginShowsTheErrorAndStaysInSceneZero()
		{
			_server.RefuseLogin = true;
			StartSceneZero();
			RunFramesUntil(() => UnityEngine.Object.FindObjectOfType<ErrorPopup>() != null);

			var shown = UnityEngine.Object.FindObjectOfType<ErrorPopup>();
			Assert.Equal(Localization.GetText("AccountSuspended"), shown.InfoText);
			Assert.Null(AbstractResource.SessionId);
			Assert.Equal("Initialization", SceneManager.GetActiveScene().name);
		}
	}
}
