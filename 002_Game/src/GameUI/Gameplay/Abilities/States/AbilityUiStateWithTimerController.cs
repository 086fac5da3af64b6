/*
 * Shows an AbilityStateWithTimer in the shared duration view. Init enables the controller only for
 * that state type and sets the view's max to the timer's initial time. OnEnable and each
 * LateUpdate then push the remaining time.
 */
using Game.Abilities.States;
using UnityEngine;

namespace GameUI.Gameplay.Abilities.States
{
    public class AbilityUiStateWithTimerController : AbilityUiStateController
    {
        [SerializeField]
        private AbilityUiStateWithDurationView _abilityStateWithDurationView;

        private AbilityStateWithTimer _abilityStateWithTimer;

        public override void Init(AbilityCustomizableController abilityController, AbilityState state)
        {
            base.Init(abilityController, state);

            _abilityStateWithTimer = state as AbilityStateWithTimer;
			
            // The assignment inside the condition sets enabled first, and the view check guards
            // only SetDuration. OnEnable is not called here, so the remaining time is first
            // written on the next enable or LateUpdate.
            if ((enabled = _abilityStateWithTimer != null) && _abilityStateWithDurationView != null)
            {
                _abilityStateWithDurationView.SetDuration(_abilityStateWithTimer.InitialTime);
            }
        }

        private void OnEnable()
        {
            if (_abilityStateWithTimer != null && _abilityStateWithDurationView != null)
            {
                _abilityStateWithDurationView.SetTimeRemaining(_abilityStateWithTimer.RemainingTime);
            }
        }

        private void LateUpdate()
        {
            if (_abilityStateWithTimer != null && _abilityStateWithDurationView != null)
            {
                _abilityStateWithDurationView.SetTimeRemaining(_abilityStateWithTimer.RemainingTime);
            }
        }
    }
}
