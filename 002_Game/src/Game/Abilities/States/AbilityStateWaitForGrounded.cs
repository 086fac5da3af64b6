/*
 * Waits for the mech to leave the ground and land again, then advances the ability. Activate
 * records whether the mech is already airborne. If the mech is grounded and no takeoff is
 * required, it advances at once. Otherwise it starts the clock and joins the late update queue,
 * but only on the locally controlled network role. Each late update tracks takeoff with one
 * checker and landing with another, and a time guard advances the ability if no takeoff happens in
 * time.
 */
namespace Game.Abilities.States {
	using Common;
	using GroundCheckers;
	using UnityEngine;

	public class AbilityStateWaitForGrounded : AbilityState, ILateUpdatable {
		[SerializeField]
		[Tooltip("Goto next state if mech didn't unground before this time guard.")]
		private float _timeGuard;
		[SerializeField]
		private GroundChecker _offGroundChecker;
		[SerializeField]
		private GroundChecker _toGroundChecker;
		[SerializeField]
		private bool _waitForUnground = true;

		private bool _wasOffGround;

		public ILateUpdatable next { get; set; }
		public ILateUpdatable prev { get; set; }

		private void OnDestroy() {
			if (UpdateQueue.IsLateUpdating(this)) {
				UpdateQueue.RemoveFromLateUpdateQueue(this);
			}
		}

		public override void Init(NetworkAbilityCustomizable ability) {
			base.Init(ability);

			_offGroundChecker.Init(_ability.actor);
			_toGroundChecker.Init(_ability.actor);
		}

		public override void Activate() {
			base.Activate();

			_wasOffGround = !_offGroundChecker.Grounded;

			// Example: grounded at activation with _waitForUnground false skips the wait entirely.
			if (!_wasOffGround && !_waitForUnground) {
				InternalUpdateState();
				return;
			}

			_activateTime = Time.realtimeSinceStartup;
			if (Game.ActorNetwork.ActorNetwork.IsLocalControlledNetRole(_ability.ActorNetwork.netRole)) {
				UpdateQueue.AddToLateUpdateQueue(this);
			}
		}

		public override void Deactivate() {
			base.Deactivate();

			if (UpdateQueue.IsLateUpdating(this)) {
				UpdateQueue.RemoveFromLateUpdateQueue(this);
			}
		}

		public override void Stop() {
			UpdateQueue.RemoveFromLateUpdateQueue(this);
			base.Stop();
		}

		protected override void InternalUpdateState() {
			_ability.GotoNextState();
		}

		public override void UpdateState() {
			Debug.Log("[AbilityStateWaitForGrounded] Can't change state by external trigger");
		}

		public void DoLateUpdate() {
			// Takeoff is latched once; after that only the landing checker matters.
			if (!_wasOffGround && !_offGroundChecker.Grounded) {
				_wasOffGround = true;
			}

			if (_wasOffGround && _toGroundChecker.Grounded) {
				Debug.Log("[AbilityStateWaitForGrounded] Grounded");
				InternalUpdateState();
			}

			// Applies only while no takeoff has been seen. With _timeGuard 2, a mech still
			// grounded 2 seconds after activation is forced to advance.
			if (!_wasOffGround && _activateTime + _timeGuard < Time.realtimeSinceStartup) {
				Debug.Log("[AbilityStateWaitForGrounded] TimeGuard");
				InternalUpdateState();
			}
		}
	}
}
