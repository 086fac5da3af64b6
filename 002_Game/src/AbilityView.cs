/*
 * Button view for one ability. SetState moves it among five states, optionally through a timed
 * Reloading or Processing phase. SwitchState maps the current state to the processing indicator,
 * reloading panel, broken marker, icon and button interactivity. A timed call shows the
 * intermediate state at once, stores the target state, and runs a coroutine that advances
 * _reloadingProgress in real time, then redraws and may post a ready sound. Clicks go to
 * ActionEvent listeners unless the view is blocked or broken. Drags are passed on to an attached
 * TouchPad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using Game.Common;
using Game.Mail;
using Game.UI;
using GameUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AbilityView : MonoBehaviour, IActionEventProvider
{
    /// <summary>
    /// Only Inactive and Active let the button be pressed. Reloading and Processing are the timed
    /// phases that SetState passes through.
    /// </summary>
    public enum State
    {
        Inactive = 0,
        Reloading = 1,
        Active = 2,
        Processing = 3,
        Broken = 4
    }

    [SerializeField] protected Button _button;
    [SerializeField] protected GameObject _processingIndicator;
    [SerializeField] protected GameObject _broken;
    [SerializeField] protected TimerUpgrade _text;
    [SerializeField] protected Image _icon;
    [SerializeField] protected Color _disabledIcon;
    [SerializeField] protected GameObject _reloadingPanel;
    [SerializeField] protected ImageFloatValueRange _reloadingProgress;
    [SerializeField] protected PersistentEvent _tappedWhileBlockedEvent;
    /// <summary>
    /// Countdowns shorter than this many seconds show no timer text.
    /// </summary>
    [SerializeField] protected float _minTimeToShowTimer = 1f;

    public event Action<IActionEventProvider> ActionEvent;

    /// <summary>
    /// During a countdown this already holds the target state, not the state on screen.
    /// </summary>
    protected State _state;
    protected bool _blocked;

    private Coroutine _reloadingCoroutine;
    private TouchPad _touchPad;

    /// <summary>
    /// Outside a countdown, a change is applied at once through UpdateButton and UpdateIcon.
    /// </summary>
    public bool Blocked
    {
        get { return _blocked; }
        set
        {
            _blocked = value;
            if (_reloadingCoroutine != null) return;
            UpdateButton();
            UpdateIcon();
        }
    }

    /// <summary>
    /// Taps that are blocked, hit a Broken view or have no listener go to _tappedWhileBlockedEvent
    /// when it is set.
    /// </summary>
    public void OnClick()
    {
        if (!_blocked && _state != State.Broken && ActionEvent != null)
        {
            ActionEvent.Invoke(this);
        }
        else if (_tappedWhileBlockedEvent != null)
        {
            _tappedWhileBlockedEvent.Dispatch();
        }
    }

    public void SetTouchPad(TouchPad touchPad)
    {
        _touchPad = touchPad;
    }

    /// <summary>
    /// Passes the drag to the touch pad, so it still receives drags that start on this button.
    /// </summary>
    public void OnDrag(BaseEventData data)
    {
        if (_touchPad != null)
        {
            _touchPad.OnDrag(data);
        }
    }

    /// <summary>
    /// Each call cancels any running countdown and hides the timer, so only the latest call decides
    /// the final state.
    /// </summary>
    public virtual void SetState(State state, float duration = 0.0f)
    {
        if (_reloadingCoroutine != null)
        {
            StopCoroutine(_reloadingCoroutine);
            _reloadingCoroutine = null;
        }
        _text.Hide();

        if (duration > 0.0f)
        {
            _reloadingProgress.max = duration;
            // An Active target goes through Processing and every other target through Reloading.
            // For example, SetState(Active, 3) shows Processing for 3 s and then Active.
            _state = (state == State.Active ? State.Processing : State.Reloading);
            SwitchState();

            // From here on _state holds the target. A Blocked change during the countdown
            // redraws the button only when the countdown ends.
            _state = state;
            
            // With the default 1 s threshold, a 0.5 s countdown runs with no timer text.
            if (duration >= _minTimeToShowTimer)
            {
                // The timer is shown after SwitchState because SwitchState clears the timer text.
                _text.Show(duration, null, null, TimerBehaviour.Countdown, false);
            }
            _reloadingCoroutine = StartCoroutine(ReloadingCoroutine(duration));
        }
        else
        {
            _state = state;
            SwitchState();
        }
    }

    protected virtual void SwitchState()
    {
        switch (_state)
        {
            case State.Inactive:
                ChangeIconById.Change("Inactive", _icon.gameObject);
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(false);
                break;

            case State.Reloading:
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(true);
                break;

            case State.Active:
                ChangeIconById.Change("Active", _icon.gameObject);
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(false);
                break;

            case State.Processing:
                _processingIndicator.SetActive(true);
                _reloadingPanel.SetActive(false);
                break;

            case State.Broken:
                _broken.SetActive(true);
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(false);
                break;
        }

        UpdateButton();
        UpdateIcon();

        _text.SetTextAndStopCountdown(string.Empty);
    }

    protected void UpdateButton()
    {
        // The button is interactable only in Inactive or Active while not blocked. UpdateIcon
        // applies the same test to the tint.
        _button.interactable = ((_state == State.Inactive || _state == State.Active) && !Blocked);
    }

    protected void UpdateIcon()
    {
        if ((_state == State.Inactive || _state == State.Active) && !Blocked)
        {
            _icon.color = Color.white;
        }
        else
        {
            _icon.color = _disabledIcon;
        }
    }

    private IEnumerator ReloadingCoroutine(float duration)
    {
        // Progress is measured in real seconds from the start. It keeps running while
        // Time.timeScale is zero and matches a max set to the duration.
        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;
        float endTime = Time.realtimeSinceStartup + duration;

        while (currentTime < endTime)
        {
            _reloadingProgress.floatValue = currentTime - startTime;
            yield return null;
            currentTime = Time.realtimeSinceStartup;
        }

        // Cleared before SwitchState so that later Blocked changes redraw at once. _state already
        // holds the target set in SetState.
        _reloadingCoroutine = null;
        SwitchState();
        SendPlaySoundMessage();
    }

    /// <summary>
    /// The ready sound plays only when the countdown ends in Inactive.
    /// </summary>
    protected virtual void SendPlaySoundMessage()
    {
        if (_state == State.Inactive)
        {
            Game.Mail.MailMessenger.AddMessageToInbox(new PlaySoundMailMessage(BattleSoundType.AbilityIsReady));
        }
    }

    /// <summary>
    /// Every view starts in Inactive with a full redraw.
    /// </summary>
    protected virtual void Start()
    {
        _state = State.Inactive;
        SwitchState();
    }

    protected void OnDestroy()
    {
        _touchPad = null;
    }
}
