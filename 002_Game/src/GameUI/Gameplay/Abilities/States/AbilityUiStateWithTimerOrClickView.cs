/*
 * View for a timer-or-click ability state. It passes the timer max and remaining time to its value
 * delegates, and the allowed and recommended flags each to their own group of bool delegates.
 */
using GameUI.Tools.BoolViewDelegates;
using GameUI.Tools.ValueViewDelegates;
using UnityEngine;

namespace GameUI.Gameplay.Abilities.States
{
	public class AbilityUiStateWithTimerOrClickView : MonoBehaviour
	{
		[SerializeField] private ValueViewDelegate[] _durationViewDelegates;

		[SerializeField] private BoolViewDelegate[] _allowedDelegates;

		[SerializeField] private BoolViewDelegate[] _recommendedDelegates;

		public void SetDuration(float duration)
		{
			_durationViewDelegates.SetMax(duration);
		}

		public void SetTimeRemaining(float remaining)
		{
			_durationViewDelegates.SetCurrent(remaining);
		}

		public void SetAllowed(bool allowed)
		{
			// Allowed and recommended use separate arrays, so each flag drives its own set of
			// visuals.
			_allowedDelegates.SetBool(allowed);
		}

		public void SetRecommended(bool recommended)
		{
			_recommendedDelegates.SetBool(recommended);
		}
	}
}
