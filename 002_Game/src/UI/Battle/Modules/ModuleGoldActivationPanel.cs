/*
 * Gold-activation prompt for abilities whose activation was blocked. Awake subscribes to the
 * blocked-attempt event, wires the close and accept hotkeys, and deactivates the object. An
 * attempt shows the panel, or shakes it if it is already showing. The attempt only does this when
 * the match enables gold activation of modules and the player has not yet allowed it. Accepting
 * records permission through ModuleGoldActivationService and hides the panel.
 */
using System;
using Core.Controllers;
using Game;
using Game.Match;
using UI.HUDUtils;
using UnityEngine;

namespace UI.Battle.Modules
{
    public class ModuleGoldActivationPanel : MonoBehaviour
    {
        [SerializeField] private Animator _animator;
        [SerializeField] private string _showTrigger;
        [SerializeField] private string _hideTrigger;
        [SerializeField] private string _shakeTrigger;
        [SerializeField] private PersistentEvent _onAttemptToActivateBlockedAbility;
        [SerializeField] private HotkeyHint _closeHintHotkey;
        [SerializeField] private HotkeyHint _acceptHintHotkey;

        private IDisposable _triggerSubscribtion;
        /// <summary>
        /// Tracks whether the show animation is in effect, so a repeated attempt shakes the panel
        /// instead of showing it again.
        /// </summary>
        private bool _isShowed;

        private void Awake()
        {
            _triggerSubscribtion = _onAttemptToActivateBlockedAbility.Subscribe(OnAttemptToActivateForGold);
            gameObject.SetActive(false);
            _closeHintHotkey.OnHotkeyPressed += OnHideClick;
            _acceptHintHotkey.OnHotkeyPressed += OnOkClick;
        }
        
        private void OnDestroy()
        {
            _triggerSubscribtion.Dispose();
        }

        public void OnAttemptToActivateForGold()
        {
            // Does nothing when the match has gold activation of modules turned off, or when
            // permission was already granted.
            if(!Match.instance.ModulesActivateForHardEnabled || ModuleGoldActivationService.ModuleGoldActivationAllowed)
            {
                return;
            }
            // Reactivated here because Awake deactivated the object.
            gameObject.SetActive(true);
            
            if (_isShowed)
            {
                _animator.SetTrigger(_shakeTrigger);
            }
            else
            {
                _isShowed = true;
                _animator.SetTrigger(_showTrigger);
            }
        }

        /// <summary>
        /// Only sets the hide trigger; the GameObject stays active.
        /// </summary>
        public void OnHideClick()
        {
            if (_isShowed)
            {
                _animator.SetTrigger(_hideTrigger);
                _isShowed = false;
            }
        }

        public void OnOkClick()
        {
            // Permission is granted before hiding, so any later blocked attempt returns early at
            // the check in OnAttemptToActivateForGold.
            ModuleGoldActivationService.SetAllowed();
            OnHideClick();
        }
    }
}
