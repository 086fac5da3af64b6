/*
 * Keeps its game object active only while the actor marker's screen state shares a bit with the
 * configured mask. Awake subscribes and applies the current state at once.
 */
using UnityEngine;
using Game.Utils;

namespace Game.UI.ActorMarkers
{
	public class ScreenStateGoSwitcher : MonoBehaviour
	{
		[SerializeField]
		private ActorMarker _actorMarker;
		[SerializeField, BitMask(typeof(ScreenState))]
		private ScreenState _activeScreenStates;

		private void Awake()
		{
			_actorMarker.ScreenStateChanged += OnScreenStateChanged;
			OnScreenStateChanged(_actorMarker.ScreenState);
		}

		private void OnDestroy()
		{
			if (_actorMarker != null)
			{
				_actorMarker.ScreenStateChanged -= OnScreenStateChanged;
			}
		}

		private void OnScreenStateChanged(ScreenState screenState)
		{
			// Any shared flag activates: with a two-flag mask, either flag alone is enough, and no
			// shared bit deactivates.
			bool isActive = (screenState & _activeScreenStates) != 0;
			// The handler belongs to the component, so events still arrive after deactivation and
			// can switch the object back on.
			gameObject.SetActive(isActive);
		}
	}
}
