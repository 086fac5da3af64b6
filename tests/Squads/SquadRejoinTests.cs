using BattleMechs.Client.Api.V1.Squads2;
using UnityEngine;
using Xunit;

namespace Tests.Squads
{
	/// <summary>
	/// Getting back to the squad after a battle (SquadManager): a squad in battle is rejoined with
	/// the game it played; one out of battle is back without asking.
	/// </summary>
	[Collection("Network")]
	public class SquadRejoinTests : System.IDisposable
	{
		private readonly SquadHangar _hangar = new SquadHangar();

		public void Dispose()
		{
			_hangar.Dispose();
		}

		[Fact]
		public void SquadInBattleIsRejoinedWithItsGame()
		{
			_hangar.KnowPlayers(SquadHangar.Me);
			_hangar.Routes.Answers["squads-v2/create"] = new CreateSquadResponse
			{
				SquadId = "sq",
				State = SquadHangar.State(new Squad.OnlineMember { PlayerId = SquadHangar.Me, InGame = true })
			};
			var created = false;
			_hangar.Manager.Create(() => created = true, null);
			SquadHangar.Run(() => created);
			PlayerPrefs.SetString("LastSquadGameIdsq", "game-5");
			_hangar.Routes.CommandTypes["squads-v2/rejoin-after-battle"] = typeof(RejoinSquadAfterBattleRequest);
			_hangar.Routes.Answers["squads-v2/rejoin-after-battle"] = new BattleMechs.Client.Message.BeanWithInt(0);
			var rejoined = false;

			_hangar.Manager.RejoinAfterBattle(() => rejoined = true, null);
			SquadHangar.Run(() => rejoined);

			var request = (RejoinSquadAfterBattleRequest)_hangar.Routes.Sent["squads-v2/rejoin-after-battle"];
			Assert.Equal("sq", request.SquadId);
			Assert.Equal("game-5", request.GameId);
			Assert.Equal(7, request.Level);
			// The game is forgotten once rejoined.
			Assert.False(PlayerPrefs.HasKey("LastSquadGameIdsq"));
		}

		[Fact]
		public void SquadOutOfBattleIsBackWithoutAsking()
		{
			_hangar.CreateSquad();
			var rejoined = false;

			_hangar.Manager.RejoinAfterBattle(() => rejoined = true, null);

			Assert.True(rejoined);
			Assert.Equal(0, _hangar.Routes.Count("squads-v2/rejoin-after-battle"));
		}
	}
}
