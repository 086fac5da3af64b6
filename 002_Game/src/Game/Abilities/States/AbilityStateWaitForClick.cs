/*
 * Waits for an external trigger and advances the ability only when the click condition holds;
 * otherwise it fires an optional blocked event. Two condition integrators, one for whether a click
 * is allowed and one for whether it is recommended, are bound to the ability in Init. They are
 * switched on and off with the state, and their changes are re-raised as events. Both integrators
 * are disposed when the component is destroyed.
 */
namespace Game.Abilities.States {
	using System;
	using Conditions;
	using JetBrains.Annotations;
	using Scripts.Utils;
	using UnityEngine;

	public class AbilityStateWaitForClick : AbilityState {
		[SerializeField]
		private ConditionIntegrator _clickConditionIntegrator;
		[SerializeField]
		private ConditionIntegrator _clickRecommendedIntegrator;
		[SerializeField]
		private PersistentEvent _attemptToActivateBlocked;

		public event Action<bool> ClickAllowedChanged;

		public event Action<bool> ClickRecommendedChanged;

		public bool ClickAllowed => _clickConditionIntegrator.State;

		public bool ClickRecommended => _clickRecommendedIntegrator.State;

		public override void Init(NetworkAbilityCustomizable ability) {
			base.Init(ability);

			_clickConditionIntegrator.Init(ability, OnClickAllowedChanged);
			_clickRecommendedIntegrator.Init(ability, OnClickRecommendedChanged);
		}

		public override void Activate() {
			base.Activate();

			_clickConditionIntegrator.Activate();
			_clickRecommendedIntegrator.Activate();
		}

		public override void Deactivate() {
			base.Deactivate();

			_clickConditionIntegrator.Deactivate();
			_clickRecommendedIntegrator.Deactivate();
		}

		public override void Stop() {
			base.Stop();

			_clickConditionIntegrator.Deactivate();
			_clickRecommendedIntegrator.Deactivate();
		}

		protected override void InternalUpdateState() {
			// Trigger never expires by time
		}

		public override void UpdateState() {
			// A refused trigger leaves this state active, so a later click can still succeed once
			// the condition turns true.
			if (!ClickAllowed) {
				OnAttemptToActivateBlocked();
				return;
			}

			_ability.GotoNextState();
		}

		private void OnDestroy() {
			_clickConditionIntegrator.Dispose();
			_clickRecommendedIntegrator.Dispose();
		}

		private void OnClickAllowedChanged(bool state) {
			ClickAllowedChanged.SafeInvoke(state);
		}

		private void OnClickRecommendedChanged(bool recommended) {
			ClickRecommendedChanged.SafeInvoke(recommended);
		}

		/// <summary>
		/// Protected so subclasses that add their own checks, such as a charge cost, can report the
		/// same refusal.
		/// </summary>
		protected void OnAttemptToActivateBlocked() {
			if (_attemptToActivateBlocked != null) {
				_attemptToActivateBlocked.Dispatch();
			}
		}
	}
}
