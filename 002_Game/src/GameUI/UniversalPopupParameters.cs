/*
 * Settings object passed to UniversalPopup.Create, holding the caption, text, buttons and hide
 * options.
 */
using System;
using UnityEngine;

namespace GameUI
{
    /// <summary>
    /// Base systemPopup parameters
    /// </summary>
    public class UniversalPopupParameters
    {
        public PopupType DialogType = PopupType.Default;
        public string CaptionText;
        public string MainText;
        public ButtonForPopupParameters[] Buttons;
        public bool HideButton;
        /// <summary>
        /// Defaults to true; ConfirmationPopupWithPlayerInfo sets it from its instantHide argument.
        /// </summary>
        public bool HideAfterAnyButtonClick = true;
        public Action OnHideAction;

        public enum PopupType
        {
            Dialog = 0,
            SystemPopup = 1,
            InfoPopup = 2,
            Default = 3,
            DialogWithUnclickableBg = 4,
            InterruptDialogs = 5,
            DialogWithoutResources = 6,
        }
    }
}
