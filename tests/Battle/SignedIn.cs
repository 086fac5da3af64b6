using System;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The game signed in to the game server stand-in through its own login, with scene 0's task
	/// runner; disposed, the server stops.
	/// </summary>
	internal sealed class SignedIn : IDisposable
	{
		public readonly GameServer.Server Server = new GameServer.Server(GameServer.Server.DefaultDataFolder);

		public SignedIn()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			new GameObject("Client").AddComponent<Client>();
			Server.Start(0);
			RestApiClient.API_URL = Server.Url;
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
			bool signedIn = false;
			Player.Login(() => signedIn = true, fail => { });
			RunFramesUntil(() => signedIn);
			Assert.True(signedIn);
		}

		public static void RunFramesUntil(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
			{
				EngineLoop.RunFrame();
				Thread.Sleep(2);
			}
		}

		public void Dispose()
		{
			Server.Dispose();
			RestApiClient.API_URL = null;
		}
	}
}
