/*
 * Driven by the ability's shared timer: Activate starts it, or restarts it when _forceNew is set,
 * and the ability advances when the timer expires.
 */
namespace Game.Abilities.States {
	using UnityEngine;
	using Timer = Game.Utils.Timers.Timer;

	public class AbilityStateWithTimer : AbilityState {
		[SerializeField]
		private bool _forceNew;

		public float InitialTime => _ability.Timer.InitialTime;

		public float RemainingTime => _ability.Timer.RemainingTime;

		public override void Activate() {
			base.Activate();

			// Without _forceNew, a timer that is already stopped makes the state advance at once,
			// without subscribing to expiry.
			if (!_forceNew && _ability.Timer.State == Timer.TimerState.Stopped) {
				InternalUpdateState();
				return;
			}

			_ability.Timer.StartTimer(_forceNew);
			_ability.Timer.Expired += InternalUpdateState;
		}

		public override void Deactivate() {
			base.Deactivate();
			_ability.Timer.Expired -= InternalUpdateState;
		}

		public override void Stop() {
			base.Stop();

			// Stop tolerates a missing timer; Deactivate does not check for one.
			if (_ability.Timer != null) {
				_ability.Timer.Expired -= InternalUpdateState;
			}
		}

		protected override void InternalUpdateState() {
			_ability.GotoNextState();
		}

		public override void UpdateState() {
			// Ability use timer can't be sent
			// It is calculated automatically
		}
	}
}
