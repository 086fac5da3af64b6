using System;
using System.Linq;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Battle.Event;
using Game.Logger;
using Game.Match;
using GameUI;
using Tests.Offers;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The end of a bot match, from the start as example/ runs it: the player's ability destroys the
	/// bot team, which after the server's botTeamDestructionTimeout ends the match as a victory; the
	/// battle is submitted and the server's result kept (MatchLogger.info), and the player is back
	/// in the menu's hangar with the matchmaker idle.
	/// </summary>
	[Collection("Network")]
	public class MatchEndTests : IDisposable
	{
		private readonly long _estimate = GameServer.Server.MatchingEstimateMillis;
		private readonly MenuStart _start;

		public MatchEndTests()
		{
			GameServer.Server.MatchingEstimateMillis = 500;
			_start = new MenuStart(host => host.Server.NextBattleResult = new BattleResultMessage
			{
				complete = true,
				rewards = new Collection<Reward> { new Reward { rewardType = "VICTORY", softAmount = 250 } },
				TeamScores = new[] { 0, 0 }
			});
		}

		public void Dispose()
		{
			_start.Dispose();
			GameServer.Server.MatchingEstimateMillis = _estimate;
		}

		[Fact]
		public void TheBotTeamDestroyedEndsTheMatchWithTheServersResultAndLeadsBackToTheHangar()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.Until(() => Game.Actor.PlayerActor.instance != null && Game.Actor.PlayerActor.instance.actorState == Game.Actor.ActorState.Active);
			var match = (KOHBotMatch)Match.instance;
			var battleId = match.MatchId;
			var finished = MatchState.InProgress;
			match.MatchFinishedEvent += (state, previous) => finished = state;
			var ability = ((Mech)Game.Actor.PlayerActor.instance).GetComponentInChildren<Game.Abilities.NetworkAbilityCustomizable>();
			for (int i = 0; i < 4 && match.bots.Any(bot => bot.actorState != Game.Actor.ActorState.Destructed); i++)
			{
				_start.Until(() => ability.CurrentState.Id == "Ready");
				Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Battle.Ability"));
				var destroyed = match.bots.Count(bot => bot.actorState == Game.Actor.ActorState.Destructed);
				_start.WaitFor(() => match.bots.Count(bot => bot.actorState == Game.Actor.ActorState.Destructed) > destroyed);
			}
			Assert.All(match.bots, bot => Assert.Equal(Game.Actor.ActorState.Destructed, bot.actorState));
			Assert.Equal(MatchState.InProgress, match.matchState);

			_start.Until(() => finished != MatchState.InProgress);
			Assert.Equal(MatchState.Victory, finished);
			ScreensManager screens = null;
			_start.Until(() => (screens = UnityEngine.Object.FindObjectOfType<ScreensManager>()) != null && screens.currentScreen != null && !screens.InTransition
				&& MatchLogger.info.matchResult != null);
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
			Assert.Equal(ScreensManager.Screens.Garage, screens.currentScreen.ScreenType);
			Assert.Equal(MatchmakerState.Idle, MatchMakingController.Matchmaker.State);
			Assert.Equal(battleId, MatchLogger.info.battleId);
			Assert.Equal(250, MatchLogger.info.matchResult.rewards[0].softAmount);
			Assert.Equal(BattleResult.Victory, MatchLogger.info.battleResult.Result);
		}
	}
}
