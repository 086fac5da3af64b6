/*
 * Holds the ability until its cooldown since activation has passed and enough charges are
 * available, then advances. Activate advances at once when both conditions already hold; otherwise
 * the same test is polled on each late update. External triggers are refused.
 */
namespace Game.Abilities.States.Charges {
	using Common;
	using UnityEngine;

	public class AbilityStateWithCooldownAndCharges : AbilityState, ILateUpdatable {
		[SerializeField]
		private float _cooldown;
		[SerializeField]
		private int _minChargesToContinue = 1;

		public float Cooldown => _cooldown;

		public float TimeRemaining {
			get {
				// Example: _minChargesToContinue 2, no charges, 1.5 s until the next charge,
				// period 4. Regeneration needs 1.5 + 4 × (2 − 0 − 1) = 5.5 s, and the larger of
				// that and the cooldown remainder is reported.
				float cooldown = _activateTime + _cooldown - Time.realtimeSinceStartup;
				if (_ability.ChargeContainer.Charges >= _minChargesToContinue) {
					return cooldown;
				}

				float regProgress = _ability.ChargeContainer.RegenerationCooldown +
									_ability.ChargeContainer.RegenerationPeriod
									* (_minChargesToContinue - _ability.ChargeContainer.Charges - 1);

				return Mathf.Max(cooldown, regProgress);
			}
		}

		public ILateUpdatable next { get; set; }
		public ILateUpdatable prev { get; set; }

		public override void Activate() {
			base.Activate();

			// With a cooldown that has already elapsed and enough charges, the state is passed
			// through immediately, without joining the queue.
			if (Time.realtimeSinceStartup > _activateTime + _cooldown && _ability.ChargeContainer.Charges >= _minChargesToContinue) {
				_ability.GotoNextState();
				return;
			}

			UpdateQueue.AddToLateUpdateQueue(this);
		}

		public override void Deactivate() {
			UpdateQueue.RemoveFromLateUpdateQueue(this);
			base.Deactivate();
		}

		public override void Stop() {
			base.Stop();
			UpdateQueue.RemoveFromLateUpdateQueue(this);
		}

		public override void UpdateState() {
			Debug.Log("[AbilityStateWithCooldownAndCharges] Can't change state by external trigger");
		}

		public void DoLateUpdate() {
			if (Time.realtimeSinceStartup > _activateTime + _cooldown && _ability.ChargeContainer.Charges >= _minChargesToContinue) {
				InternalUpdateState();
			}
		}

		protected override void InternalUpdateState() {
			_ability.GotoNextState();
		}

		private void OnDestroy() {
			if (UpdateQueue.IsLateUpdating(this)) {
				UpdateQueue.RemoveFromLateUpdateQueue(this);
			}
		}
	}
}
