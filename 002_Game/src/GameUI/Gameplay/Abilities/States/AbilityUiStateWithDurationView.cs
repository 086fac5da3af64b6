/*
 * Passes a duration as the max and the remaining time as the current value to the assigned value
 * delegates.
 */
using GameUI.Tools.ValueViewDelegates;
using UnityEngine;

namespace GameUI.Gameplay.Abilities.States
{
	public class AbilityUiStateWithDurationView : MonoBehaviour
	{
		[SerializeField]
		private ValueViewDelegate[] _durationViewDelegates;

		public void SetDuration(float duration)
		{
			_durationViewDelegates.SetMax(duration);
		}

		public void SetTimeRemaining(float remaining)
		{
			_durationViewDelegates.SetCurrent(remaining);
		}
	}
}
