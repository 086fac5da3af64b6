using System;
using System.Linq;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Battle.Event;
using BattleMechs.Client.Message.battle.League;
using Game.Logger;
using Game.Match;
using GameUI;
using Tests.Offers;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The end of a bot match, from the start as example/ runs it: the player's ability destroys the
	/// bot team, which after the server's botTeamDestructionTimeout ends the match as a victory; the
	/// battle is submitted, the menu opens on the post-combat screen with the server's result (its
	/// league promotion's popup over it), its win bonus medal and premium buttons open their popups,
	/// and its button leads back to the hangar.
	/// </summary>
	[Collection("Network")]
	public class MatchEndTests : IDisposable
	{
		private readonly long _estimate = GameServer.Server.MatchingEstimateMillis;
		private readonly MenuStart _start;

		public MatchEndTests()
		{
			GameServer.Server.MatchingEstimateMillis = 500;
			_start = new MenuStart(host =>
			{
				host.Server.Garage.customParamsMessage.nDayWinSoft = new Collection<int> { 30, 60, 90 };
				host.Server.NextBattleResult = Result(host.Server.Player.id);
			});
		}

		private static BattleResultMessage Result(string playerId)
		{
			return new BattleResultMessage
			{
				complete = true,
				scores = new Collection<ScoreLineMessage>
				{
					Line("0", playerId, 2, 900),
					Line("1", "Ironclad_BOT", 0, 120),
					Line("1", "Warden_BOT", 0, 0)
				},
				rewards = new Collection<Reward>
				{
					new Reward { rewardType = "TOTAL", softAmount = 250, expAmount = 40 },
					new Reward { rewardType = "N_DAY_WIN", count = 2, softAmount = 60 },
					new Reward { rewardType = "VICTORY" }
				},
				TeamScores = new[] { 0, 0 },
				League = new LeagueResultMessage
				{
					Transition = new TransitionMessage
					{
						From = new TransitionEntryMessage { Division = new DivisionInfo { League = "BRONZE", Number = 1, ScoresStart = 0, ScoresEnd = 999 }, Scores = 990 },
						To = new TransitionEntryMessage { Division = new DivisionInfo { League = "SILVER", Number = 1, ScoresStart = 1000, ScoresEnd = 1999 }, Scores = 1010 }
					}
				}
			};
		}

		private static ScoreLineMessage Line(string team, string player, int kills, int damage)
		{
			return new ScoreLineMessage { teamId = team, playerId = player, kills = kills, damage = damage, money = new Collection<IdWithLong> { new IdWithLong { id = "soft" } } };
		}

		public void Dispose()
		{
			_start.Dispose();
			GameServer.Server.MatchingEstimateMillis = _estimate;
		}

		[Fact]
		public void TheBotTeamDestroyedEndsTheMatchOnThePostCombatScreenWhichLeadsBackToTheHangar()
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
			Assert.Equal(MatchmakerState.Idle, MatchMakingController.Matchmaker.State);
			Assert.Equal(battleId, MatchLogger.info.battleId);

			// The post-combat screen shows the server's result: the victory, the rewards counted up,
			// the teams' lines and the medal.
			Assert.Equal(ScreensManager.Screens.PostCombat, screens.currentScreen.ScreenType);
			var ui = GameObject.Find("PostCombat/PostCombatUI").transform;
			_start.Until(() => ui.Find("PlayerInfo/Soft").GetComponent<Text>().text == "250");
			Assert.True(ui.Find("WinHeader").gameObject.activeSelf);
			Assert.False(ui.Find("LoseHeader").gameObject.activeSelf);
			Assert.Equal("40", ui.Find("PlayerInfo/Xp").GetComponent<Text>().text);
			Assert.Equal(1, ui.Find("TeamInfo/Friendly").childCount);
			Assert.Equal("900", ui.Find("TeamInfo/Friendly").GetChild(0).Find("Damage").GetComponent<Text>().text);
			Assert.Equal(2, ui.Find("TeamInfo/Enemy").childCount);
			Assert.Equal(2, ui.Find("RewardsInfo/Medals").childCount);

			// The result's league promotion: the league reward popup names the new division.
			Assert.Contains("Division \"Silver I\"", _start.Host.Screen());
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=LeagueRewardPopup.Ok"));
			_start.Until(() => !_start.Host.Screen().Contains("LeagueRewardPopup"));

			// The rewards tab: the win bonus medal's info button tells of the day's bonus (the
			// server's nDayWinSoft); the premium button opens the premium popup with its rewards,
			// whose purchase the store stand-in leaves unpaid.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=PostCombat.RewardsTab"));
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=PostCombat.MedalInfo"));
			_start.Until(() => _start.Host.Screen().Contains("WinBonusPopup"));
			Assert.Contains("Day \"Wins on two days running\"", _start.Host.Screen());
			Assert.Equal("60", GameObject.Find("WinBonusPopup(Clone)/Reward").GetComponent<Text>().text);
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=WinBonusPopup.Ok"));
			_start.Until(() => !_start.Host.Screen().Contains("WinBonusPopup"));
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=PostCombat.Premium"));
			_start.Until(() => _start.Host.Screen().Contains("ButtonForPopupGreen9.99"));
			Assert.Contains("BonusSC \"+190%\"", _start.Host.Screen());
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=PremiumPopup.Month"));
			_start.Until(() => !_start.Host.Screen().Contains("PremiumPopup"));
			Assert.False(global::Player.isPremium);

			_start.Until(() => GameObject.Find("PostCombat/PostCombatUI/Bottom/HintPanelWithButton/ToHangar") != null);
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=PostCombat.ToHangar"));
			_start.Until(() => !screens.InTransition && screens.currentScreen.ScreenType == ScreensManager.Screens.Garage);
			Assert.Null(MatchLogger.info);
		}
	}
}
