/*
 * Extends the grounded wait with a click path. Landing sends the ability to one configured state
 * index, while an allowed external trigger sends it to another. Click handling matches the plain
 * click state: allowed and recommended integrators are bound in Init, switched with the state, and
 * their changes re-raised as events.
 */
namespace Game.Abilities.States {
	using System;
	using Conditions;
	using GroundCheckers;
	using Scripts.Utils;
	using UnityEngine;

	public class AbilityStateWaitForClickOrGrounded : AbilityStateWaitForGrounded {
		[SerializeField]
		private int _stateIndexIfClicked;
		[SerializeField]
		private int _stateIndexIfGrounded;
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
			// The integrators are switched on before base.Activate, which may already move the
			// ability to the grounded state index.
			_clickConditionIntegrator.Activate();
			_clickRecommendedIntegrator.Activate();

			base.Activate();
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

		/// <summary>
		/// Called by the base class's grounded and time-guard checks; instead of a plain advance it
		/// jumps to _stateIndexIfGrounded.
		/// </summary>
		protected override void InternalUpdateState() {
			_ability.GotoState(_stateIndexIfGrounded);
		}

		/// <summary>
		/// Replaces the base behaviour, which refuses external triggers, so an allowed click can
		/// end the wait before landing.
		/// </summary>
		public override void UpdateState() {
			if (!ClickAllowed) {
				OnAttemptToActivateBlocked();
				return;
			}

			_ability.GotoState(_stateIndexIfClicked);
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

		protected void OnAttemptToActivateBlocked() {
			if (_attemptToActivateBlocked != null) {
				_attemptToActivateBlocked.Dispatch();
			}
		}
	}
}
