/*
 * Base for behaviours that react to state changes of a serialized ability. They subscribe to its
 * StateChanged event while enabled and unsubscribe when disabled, so subclasses only implement
 * OnStateChanged.
 */
using Game.Abilities.States;
using UnityEngine;

namespace Game.Abilities.ListeningComponents
{
	public abstract class ListeningComponent : MonoBehaviour
	{
		[SerializeField] protected NetworkAbilityCustomizable _ability;

		private void OnEnable()
		{
			if (_ability != null)
				_ability.StateChanged += OnStateChanged;
		}

		private void OnDisable()
		{
			if (_ability != null)
				_ability.StateChanged -= OnStateChanged;
		}

		protected abstract void OnStateChanged(AbilityState previousState, AbilityState newState);
	}
}
