using System;
using UnityEngine;

namespace UI.HUDUtils
{
    /// <summary>
    /// Hint of a keyboard shortcut beside a HUD button; pressing its key raises OnHotkeyPressed
    /// while the hint is active.
    /// </summary>
    public class HotkeyHint : MonoBehaviour
    {
        [SerializeField] private KeyCode _hotkey;

        public event Action OnHotkeyPressed;

        private void Update()
        {
            if (Input.GetKeyDown(_hotkey) && OnHotkeyPressed != null)
            {
                OnHotkeyPressed();
            }
        }
    }
}
