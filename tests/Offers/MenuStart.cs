using System;
using System.IO;
using System.Reflection;
using BattleMechs.Client;
using Example;
using Game;
using Game.Core;
using Game.Offers;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tests.Offers
{
	/// <summary>
	/// The game started as example/ starts it, up to the menu with the player's offers and the
	/// store's products fetched; disposed, it leaves no game or hangar connection behind.
	/// </summary>
	internal sealed class MenuStart : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "menu-start-" + Guid.NewGuid().ToString("N"));

		/// <param name="beforeStart">Sets the server stand-in's data before the game starts.</param>
		public MenuStart(Action<Host> beforeStart = null)
		{
			EngineLoop.Reset();
			// Hangar clients of earlier starts leave the static reply event only when finalized:
			// this start's replies (numbered from 1 again) would reach their requests still pending.
			typeof(Game.Network.NetworkManager).GetField("OnOperationResponseEvent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Tests.Core.GameApp.Running();
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
			// The match logger (static) may hold an earlier test's match, whose result the menu would open on.
			Game.Logger.MatchLogger.Clear();
			Host = new Host(_folder, 0, null);
			if (beforeStart != null)
				beforeStart(Host);
			Host.Start();
			WaitFor(() => MenuContext.OfferManager != null && MenuContext.OfferManager.State == OfferManagerState.Running
				&& MoneyController.ProductBySku("offer.store_pack") != null);
		}

		public Host Host { get; private set; }

		public void WaitFor(Func<bool> done)
		{
			for (int i = 0; i < 300 && !done(); i++)
				Host.RunFrame();
		}

		/// <summary>
		/// Frames until done, for up to three waits (a busy machine answers slowly); fails if it never came.
		/// </summary>
		public void Until(Func<bool> done)
		{
			for (int i = 0; i < 3 && !done(); i++)
				WaitFor(done);
			Xunit.Assert.True(done());
		}

		/// <summary>
		/// The button of the key pressed once it is shown and can be pressed (Until alone would press
		/// again on its last check).
		/// </summary>
		public void PressWhenShown(string key)
		{
			bool pressed = false;
			Until(() => pressed || (pressed = Press(key)));
		}

		/// <summary>
		/// One try of the UI test step that example/ reads as "ButtonClick testPathKey=key".
		/// </summary>
		public static bool Press(string key)
		{
			var step = new GameObject("Step").AddComponent<UTests.Actions.ButtonClick>();
			step.testPathKey = key;
			step.startDelay = -1f;
			return step.TestAction();
		}

		public void Dispose()
		{
			// The matchmaker (static) holds this start's search, server and notifications.
			var matchmaker = typeof(MatchMakingController).GetField("_matchmaker", BindingFlags.NonPublic | BindingFlags.Static);
			var search = (IServerMatchmaker)matchmaker.GetValue(null);
			if (search != null)
				search.StopMatchmaking();
			matchmaker.SetValue(null, null);
			Host.Dispose();
			// A join left in flight would refuse the next test's client.
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
			// The menu ends before the reset destroys the application's objects: its services stop
			// their coroutines on the application's runner as they end (else they stay subscribed).
			// The holder's object goes as a scene change takes it: the installer's services are
			// disposed before the holder ends the context.
			var menu = GameObject.Find("MenuContext");
			if (menu != null)
				UnityEngine.Object.Destroy(menu);
			EngineLoop.RunFrames(1);
			EngineLoop.Reset();
			SceneManager.ScenePopulator = null;
			RestApiClient.API_URL = null;
			typeof(Player).GetProperty("isLoaded").SetValue(null, false);
			Directory.Delete(_folder, true);
		}
	}
}
