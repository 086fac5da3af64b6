using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Mail;
using Game.Network;
using GameUI;
using Tests.Core;
using Tests.Network;
using UnityEngine;
using UnityEngine.UI;

namespace Tests.Hangar
{
	/// <summary>
	/// The menu as the program reaches it, until the start (example/) is merged: the app, the
	/// player loaded through the game's REST call from a server on 127.0.0.1, the data assets that
	/// ResourcesInit holds, the network manager of scene 0, then the Menu scene's objects (the UI root CoreGameUI finds by name,
	/// the menu's context), made in the order the scene holds them.
	/// </summary>
	sealed class MenuScene : IDisposable
	{
		public readonly LoopbackServer Server = new LoopbackServer();

		public MenuScene(string fullPlayerXml)
		{
			EngineLoop.Reset();
			// The mail of earlier tests' objects goes with them (the menu's first screen tells
			// whoever listens).
			MailMessenger.ClearSubscribers();
			GameApp.Running();
			Resources.Load("Providers/ActorConfigProvider");
			Resources.Load("Providers/EquipmentConfigProvider");
			new GameObject("Client").AddComponent<Client>();
			var networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			networkManager.masterServers = new[] { "127.0.0.1:5055" };
			networkManager.Init();
			RestApiClient.API_URL = Server.Url;
			Server.Text = fullPlayerXml;
			var loaded = false;
			Player.Load(() => loaded = true, (status, code, error) => { throw new InvalidOperationException("player not loaded: " + status); });
			RunUntil(() => loaded);
			// The garage's load (types of mechs in the shop) comes before the Menu; none here.
			ShopMechsService.SetServerMechTypes(new List<MechFullTypeMessage>());

			var root = new GameObject("UIRoot");
			root.SetActive(false);
			root.AddComponent<Canvas>();
			root.AddComponent<CanvasScaler>();
			root.AddComponent<ChangeScaleFactorByHeight>();
			root.AddComponent<CoreGameUIRoot>();
			new GameObject("ScreensManager").AddComponent<ScreensManager>().transform.SetParent(root.transform, false);
			new GameObject("ScreenPartsContainer").AddComponent<ScreenPartsContainer>().transform.SetParent(root.transform, false);
			new GameObject("DialogManager").AddComponent<DialogManager>().transform.SetParent(root.transform, false);
			var context = new GameObject("MenuContext");
			context.SetActive(false);
			context.AddComponent<ContextHolder>().ContextName = "MenuContext";
			root.SetActive(true);
			context.SetActive(true);
		}

		public static void RunUntil(Func<bool> done, int milliseconds = 5000)
		{
			var watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < milliseconds)
			{
				EngineLoop.RunFrame();
				Thread.Sleep(2);
			}
		}

		public void Dispose()
		{
			Server.Dispose();
			PhotonNetwork.Disconnect();
			// Leaving the Menu scene destroys its objects: the screen parts let go of the player's
			// events, the context ends.
			foreach (var name in new[] { "UIRoot", "MenuContext" })
			{
				var go = GameObject.Find(name);
				if (go != null)
					UnityEngine.Object.DestroyImmediate(go);
			}
			// The game never signs out: the loaded player is forgotten for the tests that follow.
			typeof(Player).GetProperty("isLoaded").SetValue(null, false);
		}
	}
}
