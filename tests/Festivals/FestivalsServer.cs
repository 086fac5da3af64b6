using System;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using Game.Core;
using Tests.Network;
using UnityEngine;

namespace Tests.Festivals
{
	/// <summary>
	/// The game's REST client pointed at a loopback server, with frames run until a condition holds.
	/// </summary>
	static class FestivalsServer
	{
		public static LoopbackServer Start()
		{
			var server = new LoopbackServer();
			Tests.Core.GameApp.Running();
			ApplicationContext.Manager = new Tasks.Manager();
			if (UnityEngine.Object.FindObjectOfType<Client>() == null)
				new GameObject("Client").AddComponent<Client>();
			RestApiClient.API_URL = server.Url;
			EngineLoop.RunFrames(2);
			return server;
		}

		/// <summary>
		/// Runs frames (each a thirtieth of a second of game time) until the condition holds, or 15 s of real time.
		/// </summary>
		public static void Until(Func<bool> condition)
		{
			var watch = Stopwatch.StartNew();
			while (!condition() && watch.ElapsedMilliseconds < 15000)
			{
				EngineLoop.RunFrame();
				Thread.Sleep(2);
			}
			EngineLoop.RunFrames(2);
		}
	}
}
