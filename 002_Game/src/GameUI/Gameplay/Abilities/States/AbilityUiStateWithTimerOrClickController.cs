/*
 * Links an AbilityStateWithTimerOrClick to its view. Init enables the controller only for that
 * state type, sets the timer max, subscribes to the click-allowed and click-recommended changes
 * and applies their current values at once. OnEnable and LateUpdate push the remaining time,
 * OnClick passes on to the ability controller, and OnDestroy unsubscribes.
 */
using Game.Abilities.States;
using UnityEngine;

namespace GameUI.Gameplay.Abilities.States
{
	public class AbilityUiStateWithTimerOrClickController : AbilityUiStateController
	{
		[SerializeField]
		private AbilityUiStateWithTimerOrClickView _abilityUiStateWithTimerOrClickView;

		private AbilityStateWithTimerOrClick _abilityStateWithTimerOrClick;

		public override void Init(AbilityCustomizableController abilityController, AbilityState state)
		{
			base.Init(abilityController, state);

			_abilityStateWithTimerOrClick = state as AbilityStateWithTimerOrClick;

			// The assignment inside the condition gives enabled the result of the type check.
			if (enabled = _abilityStateWithTimerOrClick != null)
			{
				if (_abilityUiStateWithTimerOrClickView != null)
				{
					_abilityUiStateWithTimerOrClickView.SetDuration(_abilityStateWithTimerOrClick.InitialTime);
				}

				_abilityStateWithTimerOrClick.ClickAllowedChanged += OnClickAllowedChanged;
				_abilityStateWithTimerOrClick.ClickRecommendedChanged += OnClickRecommendedChanged;
				
				// The current values are applied right after subscribing, so the view is correct
				// even if no change event ever fires.
				OnClickAllowedChanged(_abilityStateWithTimerOrClick.ClickAllowed);
				OnClickRecommendedChanged(_abilityStateWithTimerOrClick.ClickRecommended);
			}
		}

		/// <summary>
		/// Does nothing while _abilityController is null.
		/// </summary>
		public void OnClick()
		{
			if (_abilityController != null)
			{
				_abilityController.OnClick();
			}
		}

		private void OnEnable()
		{
			if (_abilityStateWithTimerOrClick != null && _abilityUiStateWithTimerOrClickView != null)
			{
				_abilityUiStateWithTimerOrClickView.SetTimeRemaining(_abilityStateWithTimerOrClick.RemainingTime);
			}
		}

		private void LateUpdate()
		{
			if (_abilityStateWithTimerOrClick != null && _abilityUiStateWithTimerOrClickView != null)
			{
				_abilityUiStateWithTimerOrClickView.SetTimeRemaining(_abilityStateWithTimerOrClick.RemainingTime);
			}
		}

		private void OnDestroy()
		{
			// Unsubscribes only from the last state that Init bound.
			if (_abilityStateWithTimerOrClick != null)
			{
				_abilityStateWithTimerOrClick.ClickAllowedChanged -= OnClickAllowedChanged;
				_abilityStateWithTimerOrClick.ClickRecommendedChanged -= OnClickRecommendedChanged;
			}
		}

		/// <summary>
		/// Unlike the other methods, these handlers do not check the view for null, so the view
		/// must be assigned whenever the state is valid.
		/// </summary>
		private void OnClickAllowedChanged(bool allowed)
		{
			_abilityUiStateWithTimerOrClickView.SetAllowed(allowed);
		}

		private void OnClickRecommendedChanged(bool recommended)
		{
			_abilityUiStateWithTimerOrClickView.SetRecommended(recommended);
		}
	}
}
