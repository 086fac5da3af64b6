/*
 * Each test signs in through SignedIn and disposes it afterwards. Answered and Failed are the
 * success and error callbacks handed to BattleResource, each storing what it receives. A test
 * primes the server's next result, calls the resource, runs frames until either field is set, and
 * checks which one was.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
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
		private readonly SignedIn _signedIn = new SignedIn();
		private BattleResultMessage _result;
		/// <summary>
		/// The field is nullable, so "no error yet" differs from every ResponseError value.
		/// </summary>
		private ResponseError? _error;

		public void Dispose()
		{
			_signedIn.Dispose();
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
			_signedIn.Server.NextBattleResult = new BattleResultMessage
			{
				complete = true,
				rewards = new Collection<Reward> { reward },
				TeamScores = new[] { 100, 40 }
			};

			RestApiClient.BattleResource.TerritoryControlSubmit(new BattleLog { id = "battle-1" }, Answered, Failed);
			// Frames run until either callback has fired, whichever comes first.
			SignedIn.RunFramesUntil(() => _result != null || _error != null);

			Assert.Null(_error);
			Assert.True(_result.complete);
			Assert.Equal(250, _result.rewards[0].softAmount);
			Assert.Equal(new[] { 100, 40 }, _result.TeamScores);

			// The result is cleared so the next wait stops at the new answer, not at the stored
			// one.
			_result = null;
			// Asking again by "battle-1", the id in the submitted log, returns the same team
			// scores.
			RestApiClient.BattleResource.TerritoryControlResult("battle-1", Answered, Failed);
			SignedIn.RunFramesUntil(() => _result != null || _error != null);
			Assert.Equal(new[] { 100, 40 }, _result.TeamScores);
		}

		[Fact]
		public void TheResultOfAnUnknownBattleFails()
		{
			// No battle was submitted with this id, so only Failed should fire.
			RestApiClient.BattleResource.TerritoryControlResult("no-such-battle", Answered, Failed);
			SignedIn.RunFramesUntil(() => _result != null || _error != null);

			Assert.Null(_result);
			Assert.Equal(ResponseError.NOT_FOUND, _error);
		}
	}
}
