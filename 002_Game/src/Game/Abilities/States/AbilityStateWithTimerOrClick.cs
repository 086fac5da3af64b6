/*
 * Adds a click path to the timer state. Timer expiry jumps the ability to one configured state
 * index, while an allowed external trigger jumps to another. Allowed and recommended click
 * integrators are bound in Init, switched with the state and re-raised as events. A refused click
 * fires the optional blocked event and leaves the timer running.
 */
namespace Game.Abilities.States {
	using System;
	using Conditions;
	using JetBrains.Annotations;
	using Scripts.Utils;
	using UnityEngine;

	public class AbilityStateWithTimerOrClick : AbilityStateWithTimer {
		[SerializeField]
		private int _stateIndexByClick;
		[SerializeField]
		private int _stateIndexByTimer;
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
			// The integrators are switched on before base.Activate, which may already jump to the
			// timer state index if the timer is stopped.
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

		public override void UpdateState() {
			if (!ClickAllowed) {
				if (_attemptToActivateBlocked != null) {
					_attemptToActivateBlocked.Dispatch();
				}
				return;
			}

			_ability.GotoState(_stateIndexByClick);
		}

		/// <summary>
		/// Serves both as the timer expiry handler and as the immediate advance in the base
		/// Activate, so both routes lead to _stateIndexByTimer.
		/// </summary>
		protected override void InternalUpdateState() {
			_ability.GotoState(_stateIndexByTimer);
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
	}
}
