/*
 * Each test creates its bots before StartMatch, which adds the player's mech on team 0, gives it
 * the gun, adds a BotMultiKillManager, runs one frame and only then subscribes to the
 * MultiKillService's event, recording every announced streak length in _streaks. Kill destroys a
 * bot with the player's gun as the damage source, and the listener asserts on every announcement
 * that the killer is the player. The constructor resets the engine loop and teams, turns bot
 * multikills on through the non-public setter of Player.serverCustomParamsData, and restarts
 * MatchContext; Dispose undoes all three.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.ActorTools;
using Game.Core;
using Game.Damage;
using Game.Team;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// Kill counting in a bot match (BotMultiKillManager): kills by one mech within the window of
	/// its streak make a multi-kill that the match's MultiKillService announces; a kill after the
	/// window starts the streak again.
	/// </summary>
	public class KillCountTests : System.IDisposable
	{
		/// <summary>
		/// Streak lengths in the order the service announces them; a single kill adds nothing, so
		/// the first entry is at least 2.
		/// </summary>
		private readonly List<short> _streaks = new List<short>();
		private UpdatableShootingWeapon _gun;

		public KillCountTests()
		{
			EngineLoop.Reset();
			TeamManager.ClearTeams();
			// The setter is non-public, so it is reached by reflection; the tests depend on
			// BotMultikillEnabled being true, and Dispose sets the property back to null.
			typeof(Player).GetProperty("serverCustomParamsData").GetSetMethod(true)
				.Invoke(null, new object[] { new CustomParamsMessage { BotMultikillEnabled = true } });
			var app = Tests.Core.GameApp.Running();
			// MatchContext is ended and begun again so each test gets its own MultiKillService
			// with no streaks carried over.
			app.EndContext("MatchContext");
			app.BeginContext("MatchContext");
		}

		public void Dispose()
		{
			App.Instance.EndContext("MatchContext");
			TeamManager.ClearTeams();
			typeof(Player).GetProperty("serverCustomParamsData").GetSetMethod(true).Invoke(null, new object[] { null });
		}

		private static DamageController Mech(string name, int team, out BaseCombatActor actor)
		{
			var mech = new GameObject(name);
			var damage = mech.AddComponent<DamageController>();
			damage.maxHP = 100f;
			actor = mech.AddComponent<BaseCombatActor>();
			TeamManager.GetTeamWithIndex(team).Add(actor);
			return damage;
		}

		private DamageController Bot(string name)
		{
			BaseCombatActor bot;
			return Mech(name, 1, out bot);
		}

		private void StartMatch()
		{
			BaseCombatActor player;
			Mech("player", 0, out player);
			_gun = player.gameObject.AddComponent<UpdatableShootingWeapon>();
			_gun.actor = player;
			new GameObject("multikills").AddComponent<BotMultiKillManager>();
			EngineLoop.RunFrame();
			// Subscribed only after the frame has run; the assertion fails the test if any kill is
			// credited to someone other than the player.
			MatchContext.MultiKillService.OnMultiKillHappened += (killer, streak, tokens) =>
			{
				Assert.Same(player, killer);
				_streaks.Add(streak);
			};
		}

		private void Kill(DamageController bot)
		{
			// 500 damage against 100 max HP is well past lethal, so AffectHp must report
			// Destructed, and the gun as the source ties the kill to its actor, the player.
			Assert.Equal(DamageResult.Destructed, bot.AffectHp(new DamageInfo(500f, _gun, 0)));
		}

		[Fact]
		public void TwoKillsWithinTheWindowMakeADoubleKill()
		{
			var first = Bot("bot1");
			var second = Bot("bot2");
			var third = Bot("bot3");
			StartMatch();

			Kill(first);
			Assert.Empty(_streaks);
			// 30 frames, one second at 30 frames a second, keeps the second kill inside the
			// window, so the streak reaches 2.
			EngineLoop.RunFrames(30);
			Kill(second);
			Assert.Equal(new short[] { 2 }, _streaks);
			EngineLoop.RunFrames(30);
			Kill(third);

			Assert.Equal(new short[] { 2, 3 }, _streaks);
			// The localization key for a streak is built from its length: 3 gives
			// combat/multikill/3.
			Assert.Equal("combat/multikill/3", MatchContext.MultiKillService.GetLocKeyForStreak(3));
		}

		[Fact]
		public void AKillAfterTheWindowStartsTheStreakAgain()
		{
			var first = Bot("bot1");
			var second = Bot("bot2");
			var third = Bot("bot3");
			StartMatch();

			Kill(first);
			// The first kill's window is 80 s.
			EngineLoop.RunFrames(81 * 30);
			Kill(second);
			// 81 × 30 frames is one second past the 80 s window, so the second kill starts a fresh
			// streak and nothing is announced.
			Assert.Empty(_streaks);
			EngineLoop.RunFrames(30);
			Kill(third);

			// The third kill comes 30 frames after the second, inside the new window, so the
			// streak is 2 and not 3.
			Assert.Equal(new short[] { 2 }, _streaks);
		}
	}
}
