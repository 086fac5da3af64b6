/*
 * Base for one stage of an ability's state machine. Init binds its components to the owning
 * ability, and Activate, Deactivate and Stop are forwarded to each component. Subclasses decide
 * when to move on: UpdateState handles an external trigger, and InternalUpdateState handles the
 * state's own condition. _activateTime comes from outside through SetActivateTime.
 */
namespace Game.Abilities.States {
	using UnityEngine;

	public abstract class AbilityState : MonoBehaviour {
		[SerializeField]
		private string _id;
		[SerializeField]
		protected Components.AbilityComponent[] _components;
		protected NetworkAbilityCustomizable _ability;
		protected float _activateTime;

		public string Id => _id;

		public virtual void Init(NetworkAbilityCustomizable ability) {
			_ability = ability;
			for (int i = 0; i < _components.Length; i++) {
				_components[i].Init(ability);
			}
		}

		public virtual void Activate() {
			for (int i = 0; i < _components.Length; i++) {
				_components[i].Activate();
			}
		}

		public virtual void Deactivate() {
			for (int i = 0; i < _components.Length; i++) {
				_components[i].Deactivate();
			}
		}

		public virtual void Stop() {
			for (int i = 0; i < _components.Length; i++) {
				_components[i].Stop();
			}
		}

		public void SetActivateTime(float changeStateTime) {
			_activateTime = changeStateTime;
		}

		protected abstract void InternalUpdateState();

		public abstract void UpdateState();
	}
}
