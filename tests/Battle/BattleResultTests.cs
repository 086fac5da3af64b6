using System;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The battle's result through BattleResource against the game server stand-in: the log
	/// submitted gets the result the server gave, which can be asked again by the battle's id; an
	/// unknown battle fails.
	/// </summary>
	[Collection("Network")]
	public class BattleResultTests : IDisposable
	{
		private readonly GameServer.Server _server = new GameServer.Server(GameServer.Server.DefaultDataFolder);
		private BattleResultMessage _result;
		private ResponseError? _error;

		public BattleResultTests()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			new GameObject("Client").AddComponent<Client>();
			_server.Start(0);
			RestApiClient.API_URL = _server.Url;
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
			bool signedIn = false;
			Player.Login(() => signedIn = true, fail => { });
			RunFramesUntil(() => signedIn);
			Assert.True(signedIn);
		}

		public void Dispose()
		{
			_server.Dispose();
			RestApiClient.API_URL = null;
		}

		private void RunFramesUntil(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
			{
				EngineLoop.RunFrame();
				Thread.Sleep(2);
			}
		}

		private void Answered(BattleResultMessage result)
		{
			_result = result;
		}

		private void Failed(int status, ResponseError code, ErrorMessage message)
		{
			_error = code;
		}

		[Fact]
		public void TheSubmittedBattleGetsTheResultTheServerGave()
		{
			var reward = new Reward { rewardType = "VICTORY", softAmount = 250 };
			_server.NextBattleResult = new BattleResultMessage
			{
				complete = true,
				rewards = new Collection<Reward> { reward },
				TeamScores = new[] { 100, 40 }
			};

			RestApiClient.BattleResource.TerritoryControlSubmit(new BattleLog { id = "battle-1" }, Answered, Failed);
			RunFramesUntil(() => _result != null || _error != null);

			Assert.Null(_error);
			Assert.True(_result.complete);
			Assert.Equal(250, _result.rewards[0].softAmount);
			Assert.Equal(new[] { 100, 40 }, _result.TeamScores);

			_result = null;
			RestApiClient.BattleResource.TerritoryControlResult("battle-1", Answered, Failed);
			RunFramesUntil(() => _result != null || _error != null);
			Assert.Equal(new[] { 100, 40 }, _result.TeamScores);
		}

		[Fact]
		public void TheResultOfAnUnknownBattleFails()
		{
			RestApiClient.BattleResource.TerritoryControlResult("no-such-battle", Answered, Failed);
			RunFramesUntil(() => _result != null || _error != null);

			Assert.Null(_result);
			Assert.Equal(ResponseError.NOT_FOUND, _error);
		}
	}
}
