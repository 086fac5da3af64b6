/*
 * Hold-to-fire variant. While ButtonPressed is true, Update calls OnClick every frame the button
 * is interactable, or fires the tapped-while-blocked event when blocked. SwitchState sets
 * interactivity and a _disabled flag for each state. SwitchStateAdditional then colours the icon
 * and button image from _disabled, Blocked and the press, and shows the processing indicator while
 * pressed or Active.
 */
using System;
using Game.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AbilityViewWithChargesContinuous : AbilityViewWithCharges
{
    [Serializable]
    private struct Colors
    {
        public Color Normal;
        public Color Pressed;
        public Color Disabled;
    }
    
    [SerializeField]
    private Colors _buttonColors;

    private Image _buttonImage;

    /// <summary>
    /// Set from outside through ButtonPressed, and each change recolours at once.
    /// </summary>
    private bool _buttonPressed;
    private bool _disabled;

    public bool ButtonPressed
    {
        get { return _buttonPressed; }

        set
        {
            _buttonPressed = value;

            SwitchStateAdditional();
        }
    }

    protected override void Start()
    {
        // The Image is fetched before base.Start because the first redraw in SwitchStateAdditional
        // uses it.
        _buttonImage = _button.GetComponent<Image>();
        base.Start();
    }

    private void Update()
    {
        if (ButtonPressed)
        {
            // Fires once per frame while held, so the action repeats at frame rate until release
            // or until the button stops being interactable.
            if (_button.interactable)
            {
                OnClick();
            }
            else if (_blocked && _tappedWhileBlockedEvent != null)
            {
                _tappedWhileBlockedEvent.Dispatch();
            }
        }
    }

    protected override void SwitchState()
    {
        switch (_state)
        {
            case State.Inactive:
            // Inactive and Active are interactable here even when blocked. Blocking still greys
            // the visuals, and OnClick routes the tap to the blocked event.
            case State.Active:
                _button.interactable = true;
                _disabled = false;
                break;
            case State.Reloading:
                _button.interactable = false;
                _disabled = true;
                break;
            // Processing disables the button but does not count as disabled, so it keeps the
            // normal colours.
            case State.Processing:
                _button.interactable = false;
                _disabled = false;
                break;
            case State.Broken:
                _button.interactable = false;
                _disabled = true;
                _broken.SetActive(true);
                break;
        }

        SwitchStateAdditional();
    }

    private void SwitchStateAdditional()
    {
        // Disabled or blocked takes priority over pressed, which takes priority over normal.
        // Pressed also dims the icon.
        if (_disabled || _blocked)
        {
            _icon.color = _disabledIcon;
            _buttonImage.color = _buttonColors.Disabled;
        }
        else if (ButtonPressed)
        {
            _icon.color = _disabledIcon;
            _buttonImage.color = _buttonColors.Pressed;
        }
        else
        {
            _icon.color = Color.white;
            _buttonImage.color = _buttonColors.Normal;
        }

        SwitchProcessing();
    }

    private void SwitchProcessing()
    {
        if (_processingIndicator != null)
        {
            // For example, a press during Reloading sets _disabled to true, so the indicator stays
            // off.
            bool on = !_disabled && (ButtonPressed || _state == State.Active);
            _processingIndicator.SetActive(on);
        }
    }
}
