/*
 * Builds a mech Actor with a two-state staged ability by hand, filling private fields through
 * reflection, then drives it with taps and EngineLoop frame steps. Each test resets EngineLoop,
 * builds its objects, calls actor.Start() and then checks CurrentState, the StateChanged sequence,
 * whether a condition is active, or which HUD part is shown. The HUD test sets the static
 * PlayerActor.instance and clears it in a finally block, so it does not carry over into other
 * tests.
 */
using System.Collections.Generic;
using System.Reflection;
using Game.Abilities;
using Game.Abilities.Conditions;
using Game.Abilities.States;
using Game.Actor;
using GroundCheckers;
using GameUI.Gameplay.Abilities;
using GameUI.Gameplay.Abilities.States;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// A staged ability (NetworkAbilityCustomizable) runs its states one at a time: a tap moves a
	/// waiting state on when its conditions allow, a timed state moves on by itself, and the HUD
	/// shows the part of the running state.
	/// </summary>
	public class AbilityTests
	{
		/// <summary>
		/// A condition a test switches by hand.
		/// </summary>
		private class FlagCondition : Condition
		{
			/// <summary>
			/// True from Activate until Deactivate; tests read it to see whether a state has
			/// switched its conditions on or off.
			/// </summary>
			public bool Active;

			public void Set(bool value)
			{
				// Writes the inherited State directly; in the refused-tap test, setting it true is
				// enough to make ClickAllowed true and fire ClickAllowedChanged once.
				State = value;
			}

			public override void Activate()
			{
				Active = true;
			}

			public override void Deactivate()
			{
				Active = false;
			}
		}

		/// <summary>
		/// Walks from the runtime type up through its base types, because a private field declared
		/// in a base class is not found on the derived type; the first class declaring the name
		/// gets the value.
		/// </summary>
		private static void Set(object target, string name, object value)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
			}

			// A field name that no class in the chain declares fails the test here instead of
			// being skipped.
			throw new System.MissingFieldException(name);
		}

		/// <summary>
		/// A mech with a two-stage ability: a waiting stage of the given type (its tap guarded by the
		/// given condition), then run for half a second.
		/// </summary>
		private static NetworkAbilityCustomizable MakeAbility<TWait>(Actor actor, Condition clickCondition) where TWait : AbilityState
		{
			var abilityObject = new GameObject("ability");
			abilityObject.transform.SetParent(actor.transform);
			var wait = abilityObject.AddComponent<TWait>();
			var run = abilityObject.AddComponent<AbilityStateWithDuration>();
			Set(wait, "_components", new Game.Abilities.Components.AbilityComponent[0]);
			Set(run, "_components", new Game.Abilities.Components.AbilityComponent[0]);
			Set(run, "_duration", 0.5f);
			var allowed = new ConditionIntegrator();
			// With no condition the integrator gets an empty list, and the first test shows a tap
			// is then allowed.
			Set(allowed, "_conditions", clickCondition != null ? new[] { clickCondition } : new Condition[0]);
			Set(wait, "_clickConditionIntegrator", allowed);
			Set(wait, "_clickRecommendedIntegrator", new ConditionIntegrator());

			var ability = abilityObject.AddComponent<NetworkAbilityCustomizable>();
			// Index 0 is the waiting state and index 1 the timed one; the _stateIndexByTimer and
			// _stateIndexIfGrounded values set in later tests point at index 1.
			Set(ability, "_states", new AbilityState[] { wait, run });
			ability.actor = actor;
			return ability;
		}

		private static Actor MakeMech()
		{
			return new GameObject("mech").AddComponent<Actor>();
		}

		[Fact]
		public void TapStartsTheTimedStageWhichEndsByItself()
		{
			EngineLoop.Reset();
			var actor = MakeMech();
			var ability = MakeAbility<AbilityStateWaitForClick>(actor, null);
			var changes = new List<AbilityState>();
			ability.StateChanged += (previous, next) => changes.Add(next);
			actor.Start();
			var wait = ability.States[0];
			var run = ability.States[1];
			Assert.Same(wait, ability.CurrentState);

			ability.OnClick();
			Assert.Same(run, ability.CurrentState);
			EngineLoop.RunFrames(5);
			Assert.Same(run, ability.CurrentState);

			// The timed state returns to the waiting one within 60 frames, giving three recorded
			// changes, and GetVersion matches that count.
			Assert.True(EngineLoop.RunUntil(() => ability.CurrentState == wait, 60));
			Assert.Equal(new[] { wait, run, wait }, changes);
			Assert.Equal(3, ability.GetVersion());
		}

		[Fact]
		public void TapIsRefusedWhileItsConditionIsFalse()
		{
			EngineLoop.Reset();
			var actor = MakeMech();
			var condition = new GameObject("condition").AddComponent<FlagCondition>();
			var ability = MakeAbility<AbilityStateWaitForClick>(actor, condition);
			actor.Start();
			var wait = (AbilityStateWaitForClick)ability.States[0];
			var allowedChanges = new List<bool>();
			wait.ClickAllowedChanged += allowedChanges.Add;

			// With the condition still false the tap is ignored and the ability stays waiting.
			ability.OnClick();
			Assert.Same(wait, ability.CurrentState);
			Assert.False(wait.ClickAllowed);

			condition.Set(true);
			Assert.True(wait.ClickAllowed);
			ability.OnClick();
			Assert.Same(ability.States[1], ability.CurrentState);
			// Only one event: the refused tap raised no change of ClickAllowed.
			Assert.Equal(new[] { true }, allowedChanges);
		}

		[Fact]
		public void TimedTapStageEnteredWithItsTimerRunOutLeavesItsConditionsOff()
		{
			EngineLoop.Reset();
			var actor = MakeMech();
			var condition = new GameObject("condition").AddComponent<FlagCondition>();
			var ability = MakeAbility<AbilityStateWithTimerOrClick>(actor, condition);
			Set(ability, "_timerDuration", 0.5f);
			Set(ability.States[0], "_stateIndexByTimer", 1);
			var changes = new List<AbilityState>();
			ability.StateChanged += (previous, next) => changes.Add(next);
			actor.Start();
			// Entering the waiting state switched its condition on.
			Assert.True(condition.Active);

			// The timer moves waiting to timed, the duration moves back, and the waiting state is
			// entered again; at the end, in the timed state, the condition is off.
			Assert.True(EngineLoop.RunUntil(() => changes.Count == 4, 120));
			Assert.Equal(new[] { ability.States[0], ability.States[1], ability.States[0], ability.States[1] }, changes);
			Assert.False(condition.Active);
		}

		[Fact]
		public void LandingTapStageEnteredOnTheGroundLeavesItsConditionsOff()
		{
			EngineLoop.Reset();
			var actor = MakeMech();
			// The mech starts 0.6 above a box collider at the origin, so the ground checker finds
			// ground at Start.
			actor.transform.position = new Vector3(0, 0.6f, 0);
			new GameObject("ground").AddComponent<BoxCollider>();
			var condition = new GameObject("condition").AddComponent<FlagCondition>();
			var ability = MakeAbility<AbilityStateWaitForClickOrGrounded>(actor, condition);
			var checker = ability.gameObject.AddComponent<GroundChecker>();
			Set(ability.States[0], "_offGroundChecker", checker);
			Set(ability.States[0], "_toGroundChecker", checker);
			// With no wait for leaving the ground, the waiting state moves straight to index 1
			// when entered grounded.
			Set(ability.States[0], "_waitForUnground", false);
			Set(ability.States[0], "_stateIndexIfGrounded", 1);
			actor.Start();

			Assert.Same(ability.States[1], ability.CurrentState);
			Assert.False(condition.Active);
		}

		[Fact]
		public void HudShowsThePartOfTheRunningState()
		{
			EngineLoop.Reset();
			var actor = MakeMech();
			var ability = MakeAbility<AbilityStateWaitForClick>(actor, null);
			actor.Start();
			PlayerActor.instance = actor;
			try
			{
				var hud = new GameObject("hud");
				var waitPart = new GameObject("wait").AddComponent<AbilityUiStateWithTimerController>();
				var runPart = new GameObject("run").AddComponent<AbilityUiStateWithDurationController>();
				var controller = hud.AddComponent<AbilityCustomizableController>();
				Set(controller, "_stateControllers", new AbilityUiStateController[] { waitPart, runPart });
				// One frame lets the controller show the part of the current state.
				EngineLoop.RunFrames(1);
				Assert.True(waitPart.gameObject.activeSelf);
				Assert.False(runPart.gameObject.activeSelf);
				Assert.False(runPart.enabled && waitPart.enabled);

				// A tap through the HUD controller moves the ability on, so the timed part is
				// shown instead.
				controller.OnClick();
				Assert.False(waitPart.gameObject.activeSelf);
				Assert.True(runPart.gameObject.activeSelf);
				Assert.True(runPart.enabled);
			}
			finally
			{
				PlayerActor.instance = null;
			}
		}
	}
}
