/*
 * Shows a tooltip balloon at a target transform when an offer tooltip message arrives, and opens
 * the offers screen when the button is clicked. Awake subscribes only to the tooltip message and
 * hides the object. Each accepted message is kept as pending, and the screen and dialog events are
 * subscribed so that a later event can show it once MenuContext.OfferTooltipsService has a target.
 * The tween's finish callback unsubscribes those events and hides the object again.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameUI;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Offers.UI
{
    public class OfferTooltip : MonoBehaviour,
        IMailSubscriber<OfferTooltipMailMessage>,
        IMailSubscriber<ScreenChangedMessage>,
        IMailSubscriber<DialogStateUpdatedMessage>
    {
        [SerializeField]
        private Text       _tooltipText       = null;
        [SerializeField]
        private BaloonTween _tweeningBehaviour = null;
        [SerializeField]
        private List<ScreensManager.Screens> _screenWhiteList = null;

        private OfferTooltipMailMessage _message;
        private string _offerId;

        private void Awake()
        {
            MailMessenger.Subscribe<OfferTooltipMailMessage>(this);
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            UnsubscribeUiStateEvents();
            MailMessenger.Unsubscribe<OfferTooltipMailMessage>(this);
        }

        public void MailReceived(OfferTooltipMailMessage message)
        {
            // A new message is dropped while a balloon is already animating.
            if (_tweeningBehaviour.InProgress)
            {
                return;
            }

            _message = message;
            SubscribeUiStateEvents();
            TryShowElement();
        }

        public void MailReceived(ScreenChangedMessage message)
        {
            // Leaving for a screen that is not whitelisted cuts a running balloon short; otherwise
            // the change is another chance to show a pending message.
            if (_tweeningBehaviour.InProgress && !_screenWhiteList.Contains(message.NewScreen.ScreenType))
            {
                _tweeningBehaviour.Hide();
                return;
            }
            
            TryShowElement();
        }

        public void MailReceived(DialogStateUpdatedMessage message)
        {
            TryShowElement();
        }

        private void SubscribeUiStateEvents()
        {
            MailMessenger.Subscribe<ScreenChangedMessage>(this);
            MailMessenger.Subscribe<DialogStateUpdatedMessage>(this);
        }

        private void UnsubscribeUiStateEvents()
        {
            MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
            MailMessenger.Unsubscribe<DialogStateUpdatedMessage>(this);
        }

        private void TryShowElement()
        {
            // With no pending message, screen and dialog events do nothing here.
            if (_message == null)
            {
                return;
            }

            Transform target = MenuContext.OfferTooltipsService.TargetTransform;
            // Without a target, the message stays pending and later UI events retry it.
            if (target != null)
            {
                if (!_tweeningBehaviour.InProgress)
                {
                    gameObject.SetActive(true);
                    // Example: an IdleDuration of 2500 gives the tween 2.5.
                    _tweeningBehaviour.StartMovement(target, _message.IdleDuration / 1000.0f, OnTweenFinished);
                    _tooltipText.text = Localization.Localization.GetText(_message.LocalizationKey, false);
                    // Only the first offer id is kept for the click; a null or empty collection
                    // leaves an empty string.
                    _offerId = _message.OffersId != null && _message.OffersId.Count > 0 ? _message.OffersId[0] : string.Empty;
                }

                // This runs even when a tween was already running, so that message is discarded
                // and not queued.
                _message = null;
            }
        }

        private void OnTweenFinished()
        {
            UnsubscribeUiStateEvents();
            gameObject.SetActive(false);
        }

        public void OnShowOffersButtonClick()
        {
            // Clicks are ignored while the balloon is playing backward.
            if (_tweeningBehaviour.State != BaloonTweenStates.Backward)
            {
                MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Offers, 
                    new Dictionary<string, string>() {{ "SelectedOfferID", _offerId }});
            }
        }
    }
}
