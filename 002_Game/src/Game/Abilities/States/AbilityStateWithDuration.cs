/*
 * Lasts a set time, then advances the ability, checking the end time on each late update. The
 * duration is the configured value or its override, scaled by the ability's timer factor for the
 * duration type.
 */
namespace Game.Abilities.States {
	using Common;
	using Model;
	using UnityEngine;

	public class AbilityStateWithDuration : AbilityState, ILateUpdatable {
		[SerializeField]
		private AbilityStateWithDurationType _durationType;
		[SerializeField]
		private float _duration;
		[SerializeField]
		private FloatItemReference _durationOverride;

		private float _endDurationTime;

		public ILateUpdatable next { get; set; }
		public ILateUpdatable prev { get; set; }

		/// <summary>
		/// Example: a duration of 10 with a factor of 0.8 gives 8 seconds.
		/// </summary>
		public float Duration =>
			_durationOverride.GetValue(_duration) * _ability.GetTimerFactor(_durationType);

		public float TimeRemaining => _endDurationTime - Time.realtimeSinceStartup;

		private void OnDestroy() {
			if (UpdateQueue.IsLateUpdating(this)) {
				UpdateQueue.RemoveFromLateUpdateQueue(this);
			}
		}

		public override void Activate() {
			base.Activate();

			// The end time is fixed at activation from _activateTime, so later factor changes
			// don't alter a running state.
			_endDurationTime = _activateTime + Duration;
			UpdateQueue.AddToLateUpdateQueue(this);
		}

		public override void Deactivate() {
			UpdateQueue.RemoveFromLateUpdateQueue(this);
			base.Deactivate();
		}

		public override void Stop() {
			UpdateQueue.RemoveFromLateUpdateQueue(this);
			base.Stop();
		}

		protected override void InternalUpdateState() {
			_ability.GotoNextState();
		}

		public override void UpdateState() {
		}

		public void DoLateUpdate() {
			if (Time.realtimeSinceStartup > _endDurationTime) {
				InternalUpdateState();
			}
		}
	}
}
