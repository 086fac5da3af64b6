/*
 * While active, checks on each late update whether its duration has passed since the activate
 * time, then sends the ability back a stage. An external trigger advances the ability instead.
 */
namespace Game.Abilities.States {
	using Common;
	using UnityEngine;

	public class AbilityStateAdditionWait : AbilityState, ILateUpdatable {
		[SerializeField]
		private float _duration;

		public ILateUpdatable next { get; set; }
		public ILateUpdatable prev { get; set; }

		public override void Activate() {
			base.Activate();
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

		protected override void InternalUpdateState() {
			_ability.GotoPrevStage();
		}

		public override void UpdateState() {
			_ability.GotoNextState();
		}

		public void DoLateUpdate() {
			// Relies on _activateTime having been set through SetActivateTime, because this state
			// never sets it itself.
			if (Time.realtimeSinceStartup > _activateTime + _duration) {
				InternalUpdateState();
			}
		}
	}
}
