using System;
using System.IO;
using BattleMechs.Client;
using Example;
using Game.Core;
using Game.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Start
{
	/// <summary>
	/// The game started as example/ starts it (the host's scenes and the game server stand-in):
	/// scene 0 signs in and opens the Menu, a refused login stays in scene 0 with its error, and a
	/// UI test step that names no known control is reported failed.
	/// </summary>
	[Collection("Network")]
	public class StartTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Host _host;

		public StartTests()
		{
			// What earlier tests left: their objects go, the app's context is begun again.
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
			_host = new Host(_folder, 0, null);
		}

		public void Dispose()
		{
			_host.Dispose();
			SceneManager.ScenePopulator = null;
			RestApiClient.API_URL = null;
			// The game never signs out: the loaded player is forgotten for the tests that follow.
			typeof(Player).GetProperty("isLoaded").SetValue(null, false);
			Directory.Delete(_folder, true);
		}

		private void WaitFor(Func<bool> done)
		{
			for (int i = 0; i < 300 && !done(); i++)
				_host.RunFrame();
		}

		[Fact]
		public void TheStartReachesTheMenuWithThePlayerLoaded()
		{
			_host.Start();
			WaitFor(() => SceneManager.GetActiveScene().name == Host.MenuScene && Player.isLoaded);

			Assert.Equal(Host.MenuScene, SceneManager.GetActiveScene().name);
			Assert.Equal(_host.Server.Player.name, Player.name);
			Assert.Equal(_host.Server.Player.softMoney, Player.softMoney);
			// The garage answer's mechs and server types came in with the login.
			Assert.Equal(_host.Server.Player.mechs.ConvertAll(m => m.itemId), Player.serverPlayerData.mechs.ConvertAll(m => m.itemId));
			Assert.NotEmpty(ShopMechsService.GetServerMechTypes());
			// The menu's context found the host's UI root, and its installer ran.
			Assert.True(MenuContext.CoreGameUI.IsPresent);
			Assert.NotNull(MenuContext.ZenjectContainer);
			Assert.StartsWith("scene Menu" + Environment.NewLine + "UIRoot", _host.Screen());
		}

		[Fact]
		public void ARefusedLoginShowsTheErrorPopupAndStaysInSceneZero()
		{
			_host.Server.RefuseLogin = true;
			_host.Start();
			WaitFor(() => _host.Screen().Contains("popup:"));

			var screen = _host.Screen();
			Assert.StartsWith("scene " + Host.FirstScene, screen);
			Assert.Contains("\"" + Localization.GetText("AccountSuspended") + "\"", screen);
			Assert.EndsWith(": passed", _host.RunStep("ButtonClick testPathKey=ErrorPopup.Close"));
			Assert.DoesNotContain("popup:", _host.Screen());
			Assert.Equal(Host.FirstScene, SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void AStepWhoseKeyTheDictionaryDoesNotHoldFailsAfterItsTimeout()
		{
			_host.Start();
			_host.StepTimeout = 1f;
			var start = Time.unscaledTime;

			var report = _host.RunStep("ButtonClick testPathKey=Hangar.NoSuchButton");

			Assert.Equal("ButtonClick testPathKey=Hangar.NoSuchButton: failed after 1 s", report);
			Assert.True(Time.unscaledTime - start >= 1f);
		}
	}
}
