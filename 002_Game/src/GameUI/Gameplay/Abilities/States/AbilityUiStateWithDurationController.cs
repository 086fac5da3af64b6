/*
 * Drives a duration view from an AbilityStateWithDuration. Init keeps the controller enabled only
 * when the state is of that type, duration and remaining time are pushed on enable, and the
 * remaining time is refreshed every LateUpdate.
 */
using Game.Abilities.States;
using UnityEngine;

namespace GameUI.Gameplay.Abilities.States
{
	public class AbilityUiStateWithDurationController : AbilityUiStateController
	{
		[SerializeField]
		private AbilityUiStateWithDurationView _abilityStateWithDurationView;

		private AbilityStateWithDuration _abilityStateWithDuration;

		public override void Init(AbilityCustomizableController abilityController, AbilityState state)
		{
			base.Init(abilityController, state);
			
			_abilityStateWithDuration = state as AbilityStateWithDuration;
			
			enabled = _abilityStateWithDuration != null;
			if (enabled)
			{
				// Called explicitly because setting enabled to true on an already enabled
				// component does not raise OnEnable. If the component was disabled, OnEnable runs
				// twice, which only repeats the same writes.
				OnEnable();
			}
		}

		private void OnEnable()
		{
			if (_abilityStateWithDuration != null && _abilityStateWithDurationView != null)
			{
				_abilityStateWithDurationView.SetDuration(_abilityStateWithDuration.Duration);
				_abilityStateWithDurationView.SetTimeRemaining(_abilityStateWithDuration.TimeRemaining);
			}
		}

		/// <summary>
		/// LateUpdate runs after every Update of the frame, so it reads the time remaining after
		/// those updates.
		/// </summary>
		private void LateUpdate()
		{
			if (_abilityStateWithDuration != null && _abilityStateWithDurationView != null)
			{
				_abilityStateWithDurationView.SetTimeRemaining(_abilityStateWithDuration.TimeRemaining);
			}
		}
	}
}
