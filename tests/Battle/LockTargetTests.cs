/*
 * One test builds the player's mech with a LockTargetController as PlayerActor.instance, and a HUD
 * LockTargetUI whose private lock button, opacity object, lock limits view and double marker are
 * set by reflection while it is inactive. Enemies are placed on team 1 at set distances along z,
 * and frames are run between steps. Pressing the lock button through OnPointerDown locks the
 * current target; lethal damage to that target releases the lock, and the controller takes the
 * nearest enemy that is left. MakeMech starts each actor by hand and adds it to its team before
 * any frame runs.
 */
using System.Reflection;
using Game.Actor;
using Game.ActorTools;
using Game.Damage;
using Game.Team;
using Game.Weapon;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The player's target (LockTargetController) is the nearest enemy it may aim at; the HUD's lock
	/// button (LockTargetUI) locks it, so a nearer enemy doesn't take its place, and shows the lock
	/// frame; a locked target that dies is let go and the next one taken.
	/// </summary>
	public class LockTargetTests
	{
		private static BaseCombatActor MakeMech(string name, int team, Vector3 position)
		{
			var mech = new GameObject(name);
			mech.transform.position = position;
			mech.AddComponent<DamageController>().maxHP = 100f;
			var actor = mech.AddComponent<BaseCombatActor>();
			actor.Start();
			TeamManager.GetTeamWithIndex(team).Add(actor);
			return actor;
		}

		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void ALockedTargetStaysUntilItDies()
		{
			EngineLoop.Reset();
			// Clearing both teams removes actors an earlier test may have left there.
			TeamManager.GetTeamWithIndex(0).Clear();
			TeamManager.GetTeamWithIndex(1).Clear();
			var player = MakeMech("player", 0, Vector3.zero);
			var controller = player.gameObject.AddComponent<LockTargetController>();
			controller.actor = player;
			PlayerActor.instance = player;

			var hud = new GameObject("hud");
			// The HUD stays inactive until its private references are set.
			hud.SetActive(false);
			var ui = hud.AddComponent<LockTargetUI>();
			var button = new GameObject("lock").AddComponent<ActionButtonDown>();
			var limits = new GameObject("limits").AddComponent<TargetLockLimitsUI>();
			Set(ui, "_buttonLock", button);
			Set(ui, "_buttonLockOpacity", new GameObject("opacity"));
			Set(ui, "_lockLimitsUI", limits);
			Set(ui, "_doubleMarkerUI", new GameObject("marker").AddComponent<TargetDoubleMarkerUI>());
			hud.SetActive(true);

			var first = MakeMech("first", 1, new Vector3(0f, 0f, 20f));
			MakeMech("second", 1, new Vector3(0f, 0f, 40f));
			// Two frames let the controller pick a target: first, at 20 units, is nearer than
			// second at 40.
			EngineLoop.RunFrames(2);
			Assert.Same(first, controller.Target);
			// The lock button is shown once there is a target.
			Assert.True(button.gameObject.activeSelf);

			button.OnPointerDown(new PointerEventData(null));
			// nearer, at 10 units, is now the closest enemy, but the lock keeps first as the
			// target.
			var nearer = MakeMech("nearer", 1, new Vector3(0f, 0f, 10f));
			EngineLoop.RunFrames(2);
			Assert.True(controller.isLocked);
			Assert.True(limits.gameObject.activeSelf);
			Assert.Same(first, controller.Target);

			// 1000 damage against 100 HP destroys first, so the lock is released, the limits frame
			// is hidden and nearer is taken.
			first.GetComponent<DamageController>().AffectHp(new DamageInfo(1000f, null, 0));
			EngineLoop.RunFrames(2);
			Assert.False(controller.isLocked);
			Assert.False(limits.gameObject.activeSelf);
			Assert.Same(nearer, controller.Target);
		}
	}
}
