/*
 * AbilityView variant that hands charge counts and the charge reload animation to an optional
 * AbilityChargeView, and replaces the base countdown with a plain real-time wait. SetState shows
 * Processing or Reloading for the duration, stores the target in _stateAfterCooldown, and switches
 * to it when ActiveCooldown finishes. Its SwitchState never touches the reloading panel or clears
 * the timer text. The charge methods do nothing when no charge view is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using Game.UI;
using UnityEngine;

public class AbilityViewWithCharges : AbilityView
{
    [SerializeField]
    private AbilityChargeView _abilityChargeView;

    private Coroutine _activeCooldownCoroutine;

    /// <summary>
    /// Unlike the base class, _state holds the intermediate state during the cooldown. A Blocked
    /// change therefore redraws at once and keeps the button disabled.
    /// </summary>
    private State _stateAfterCooldown;

    public override void SetState(State state, float duration = 0.0f)
    {
        if (_activeCooldownCoroutine != null)
        {
            StopCoroutine(_activeCooldownCoroutine);
            _activeCooldownCoroutine = null;
        }
        _text.Hide();

        if (duration > 0.0f)
        {
            _state = (state == State.Active ? State.Processing : State.Reloading);
            SwitchState();

            _stateAfterCooldown = state;
            _activeCooldownCoroutine = StartCoroutine(ActiveCooldown(duration));
            if (duration >= _minTimeToShowTimer)
            {
                _text.Show(duration, null, null, TimerBehaviour.Countdown, false);
            }
        }
        else
        {
            _state = state;
            SwitchState();
        }
    }

    public void SetMaxCharges(int maxCharges)
    {
        if (_abilityChargeView != null)
        {
            _abilityChargeView.SetMaxCharges(maxCharges);
        }
    }

    public void SetCharges(int charges)
    {
        if (_abilityChargeView != null)
        {
            _abilityChargeView.SetCharges(charges);
        }
    }

    public void ShowChargeReloading(float duration)
    {
        if (_abilityChargeView != null)
        {
            _abilityChargeView.ShowChargeReloading(duration);
        }
    }

    /// <summary>
    /// Resume and Pause switch ReloadingUpdating. Paused time is not counted, so the charge reload
    /// finishes later by the length of the pause.
    /// </summary>
    public void ResumeChargeReloading()
    {
        if (_abilityChargeView != null)
        {
            _abilityChargeView.ReloadingUpdating = true;
        }
    }

    public void PauseChargeReloading()
    {
        if (_abilityChargeView != null)
        {
            _abilityChargeView.ReloadingUpdating = false;
        }
    }

    protected override void SwitchState()
    {
        switch (_state)
        {
            case State.Inactive:
                ChangeIconById.Change("Inactive", _icon.gameObject);
                _processingIndicator.SetActive(false);
                break;

            case State.Reloading:
                _processingIndicator.SetActive(false);
                break;

            case State.Active:
                ChangeIconById.Change("Active", _icon.gameObject);
                _processingIndicator.SetActive(false);
                break;

            case State.Processing:
                _processingIndicator.SetActive(true);
                break;

            case State.Broken:
                _broken.SetActive(true);
                // Broken turns the processing indicator on here, unlike the base class.
                _processingIndicator.SetActive(true);
                break;
        }

        UpdateButton();
        UpdateIcon();
    }

    private IEnumerator ActiveCooldown(float duration)
    {
        // The wait uses real time, so the cooldown ignores Time.timeScale. No progress is drawn
        // during it.
        yield return new WaitForSecondsRealtime(duration);
        _activeCooldownCoroutine = null;
        _state = _stateAfterCooldown;
        SwitchState();
        // The sound uses the same threshold as the timer, so only cooldowns long enough to show a
        // timer announce their end, whatever the target state.
        if (duration >= _minTimeToShowTimer)
        {
            Game.Mail.MailMessenger.AddMessageToInbox(new Game.Mail.PlaySoundMailMessage(BattleSoundType.AbilityIsReady));
        }
        // The timer is hidden here because this SwitchState does not clear its text.
        _text.Hide();
    }
}
