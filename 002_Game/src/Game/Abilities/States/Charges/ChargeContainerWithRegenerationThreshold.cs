/*
 * Adds hysteresis to regeneration: it stops once charges reach the forbid level and resumes only
 * after they fall to the allow level. A negative forbid level means max charges, and the allow
 * level is clamped between 0 and the forbid level. Every charge change triggers a recheck.
 */
namespace Game.Abilities.States.Charges {
	using UnityEngine;

	public class ChargeContainerWithRegenerationThreshold : ChargeContainer {
		[SerializeField]
		private int _allowRegenerationAt;
		[SerializeField, Tooltip("Negative values will be converted into Max Charges")]
		private int _forbidRegenerationAt = -1;

		public override int Charges {
			get => base.Charges;
			protected set {
				base.Charges = value;
				Check();
			}
		}

		protected override void Awake() {
			base.Awake();
			if (_forbidRegenerationAt < 0) {
				_forbidRegenerationAt = MaxCharges;
			}
			_allowRegenerationAt = Mathf.Clamp(_allowRegenerationAt, 0, _forbidRegenerationAt);
			Check();
		}

		private void Check() {
			if (_regenerating) {
				if (_charges >= _forbidRegenerationAt) {
					_regenerating = false;
				}
			}
			else {
				if (_charges <= _allowRegenerationAt) {
					_regenerating = true;
				}
			}
		}
	}
}
