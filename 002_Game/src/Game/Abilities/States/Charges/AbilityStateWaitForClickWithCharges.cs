/*
 * Spends charges on a click only when the click is allowed; if charges are short, the blocked
 * event fires and the state stays.
 */
namespace Game.Abilities.States.Charges {
	using UnityEngine;

	public class AbilityStateWaitForClickWithCharges : AbilityStateWaitForClick {
		[SerializeField]
		private int _chargeConsumption = 1;

		public override void UpdateState() {
			if (!ClickAllowed || !_ability.ChargeContainer.TryGrabCharges(_chargeConsumption)) {
				OnAttemptToActivateBlocked();
				return;
			}

			base.UpdateState();
		}
	}
}
