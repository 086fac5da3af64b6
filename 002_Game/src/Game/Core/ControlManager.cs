/*
 * Tracks the active input scheme in static state, so any code can query it or subscribe to
 * ControlChangedEvent. Begin sets the first value from whether the device reports a QWERTY
 * keyboard and listens for device configuration changes. Each frame, DoUpdate switches between
 * keyboard and touch only after conflicting input has lasted ChangeControlTimeout seconds in a
 * row. Every change after Begin goes through the CurrentControl setter, which raises the event
 * only when the value really changes. The shown code selects only KeyboardMouse or Touch.
 */
using System;
using System.Globalization;
using Game.Common;
using PS.NativeServices;
using UnityEngine;

namespace Game.Core
{
    public class ControlManager : Service, IUpdatable
    {
        public enum ControlType
        {
            KeyboardMouse,
            Touch,
            Gamepad,
        }

        public static event Action<ControlType> ControlChangedEvent;

        private static bool _hasQwertyKeyboard;
        private static ControlType _controlType;
        /// <summary>
        /// Seconds that the conflicting input has lasted without a break. It is reset on any frame
        /// where neither switch condition holds.
        /// </summary>
        private static float _changeControlAwait;
        private const float ChangeControlTimeout = 1f;

        /// <summary>
        /// Keys whose presses count as keyboard control when deciding between touch and keyboard.
        /// </summary>
        private readonly KeyCode[] _anyControlKeyCodes =
        {
            KeyCode.A, KeyCode.S, KeyCode.W, KeyCode.D,
            KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.UpArrow,
            KeyCode.Space, KeyCode.LeftShift, KeyCode.RightShift, KeyCode.Tab,
            KeyCode.Keypad1, KeyCode.Keypad2, KeyCode.Keypad3, KeyCode.Keypad4,
            KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4
        };

        public override void Begin()
        {
            _hasQwertyKeyboard = PlatformManagement.CurrentDevice.HasQwertyKeyboard;
            PlatformManagement.OnDeviceConfigurationChanged += OnDeviceConfigurationChanged;
            // Writes the field directly, so no ControlChangedEvent is raised for the starting
            // value.
            _controlType = _hasQwertyKeyboard ? ControlType.KeyboardMouse : ControlType.Touch;

            /* Google pixel book long press left-click = right-click system error in browsers */
            if (!PlatformManagement.CurrentDevice.DeviceName.ToLower(CultureInfo.InvariantCulture).Contains("pixelbook"))
                UpdateQueue.AddToUpdateQueue(this);
        }

        public override void End()
        {
            PlatformManagement.OnDeviceConfigurationChanged -= OnDeviceConfigurationChanged;
            UpdateQueue.RemoveFromUpdateQueue(this);
        }

        public static ControlType CurrentControl
        {
            get { return _controlType; }
            private set
            {
                // Setting the same value does nothing, so subscribers hear only real changes.
                if (_controlType == value)
                    return;
                _controlType = value;

                if (ControlChangedEvent != null)
                    ControlChangedEvent(_controlType);
            }
        }

        public static CursorLockMode CursorLockState
        {
            // A visible cursor maps to None and a hidden one to Locked. Setting any value other
            // than None, Confined included, hides the cursor.
            get { return PlatformManagement.CurrentDevice.Cursor.Visible ? CursorLockMode.None : CursorLockMode.Locked; }
            set { PlatformManagement.CurrentDevice.Cursor.Visible = value == CursorLockMode.None; }
        }

        public static bool IsKeyboardControl()
        {
            return _controlType == ControlType.KeyboardMouse;
        }

        public static bool IsTouchControl()
        {
            return _controlType == ControlType.Touch;
        }

        public static bool IsGamepadControl()
        {
            return _controlType == ControlType.Gamepad;
        }

        private void OnDeviceConfigurationChanged(PlatformManagement.DeviceInfo deviceInfo)
        {
            // Only a change in whether a QWERTY keyboard is present switches control, and it goes
            // through CurrentControl so the event is raised.
            if (_hasQwertyKeyboard == deviceInfo.HasQwertyKeyboard)
                return;

            _hasQwertyKeyboard = deviceInfo.HasQwertyKeyboard;
            CurrentControl = _hasQwertyKeyboard ? ControlType.KeyboardMouse : ControlType.Touch;
        }

        private bool IsAnyControlKey()
        {
            for (var i = 0; i < _anyControlKeyCodes.Length; i++)
            {
                if (Input.GetKey(_anyControlKeyCodes[i]))
                    return true;
            }

            return false;
        }

        public IUpdatable next { get; set; }

        public IUpdatable prev { get; set; }

        public void DoUpdate()
        {
            // There is no support for Input.touchCount > 1 control determination in InputManager .
            if (IsKeyboardControl() && Input.touchCount > 1 && !IsAnyControlKey())
            {
                // At 60 fps each frame adds about 0.0167 s, so roughly 60 frames in a row of
                // multi-touch with no control key switch control to Touch.
                _changeControlAwait += Time.deltaTime;
                if (_changeControlAwait >= ChangeControlTimeout)
                {
                    CurrentControl = ControlManager.ControlType.Touch;
                }
            }
            else if (IsTouchControl() && _hasQwertyKeyboard && IsAnyControlKey())
            {
                _changeControlAwait += Time.deltaTime;
                if (_changeControlAwait >= ChangeControlTimeout)
                {
                    CurrentControl = ControlManager.ControlType.KeyboardMouse;
                }
            }
            else
            {
                // Any frame without conflicting input resets the timer, so the conflicting input
                // must be continuous to cause a switch.
                _changeControlAwait = 0.0f;
            }
        }
    }
}
