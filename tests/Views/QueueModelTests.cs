using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message.GameMode;
using MVCS.Services.Modes;
using Xunit;

namespace Tests.Views
{
	/// <summary>
	/// A mode queue reads its game type and modes from the server's names; names this client
	/// doesn't know give Unknown or are left out.
	/// </summary>
	public class QueueModelTests
	{
		[Fact]
		public void GameTypeAndModesAreReadFromTheServersNames()
		{
			var queue = new QueueModel(new GameModeQueueParams
			{
				GameType = "GAME_TYPE_WITH_BOTS",
				Modes = new List<string> { "BEACON_RUSH", "Domination", "CAPTURE_THE_FLAG" }
			});

			Assert.Equal(GameType.WithBots, queue.GameType);
			Assert.Equal(new[] { GameMode.BeaconRush, GameMode.Domination }, queue.GameModes);
			Assert.Equal(GameType.Unknown, new QueueModel(new GameModeQueueParams { GameType = "SANDBOX" }).GameType);
		}
	}
}
