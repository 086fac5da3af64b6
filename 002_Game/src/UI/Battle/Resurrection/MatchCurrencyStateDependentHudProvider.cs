/*
 * Base HUD element whose visibility follows MatchCurrencyStateChangedMailMessage. It subscribes on
 * Start. On each message it stores the panel and actor states and activates the object when each
 * is covered by its inspector mask and the element is enabled in this match. A message with both
 * states None hides it. OnDestroy unsubscribes and disposes whatever was registered with
 * DisposeWith(this).
 */
using Core;
using Game.Mail;
using Game.Utils;
using Solvovel.App.Utils.DisposableManagement;
using UI.Battle.BattleCurrency;
using UnityEngine;

namespace UI.Battle.Resurrection
{
    public class MatchCurrencyStateDependentHudProvider : MonoBehaviour, IMailSubscriber<MatchCurrencyStateChangedMailMessage> 
    {
        [SerializeField, BitMask(typeof(SpawnPanelStatusForCurrency))]
        protected SpawnPanelStatusForCurrency _panelState;
        [SerializeField, BitMask(typeof(MatchAndActorStatusForCurrency))]
        protected MatchAndActorStatusForCurrency _actorState;
    
        /// <summary>
        /// None until the first message arrives.
        /// </summary>
        protected SpawnPanelStatusForCurrency CurrentPanelState = global::UI.Battle.BattleCurrency.SpawnPanelStatusForCurrency.None;
        protected MatchAndActorStatusForCurrency CurrentActorState = global::UI.Battle.BattleCurrency.MatchAndActorStatusForCurrency.None;

        protected virtual bool IsEnabledInThisMatch => true;

        private void Start()
        {
            Subscribe();
        }
    
        /// <summary>
        /// Protected so subclasses with their own Start or deferred Init can subscribe themselves.
        /// </summary>
        protected void Subscribe()
        {
            MailMessenger.Subscribe<MatchCurrencyStateChangedMailMessage>(this);
        }

        protected virtual void OnDestroy()
        {
            MailMessenger.Unsubscribe<MatchCurrencyStateChangedMailMessage>(this);
            this.DisposeBy();
        }

        public virtual void MailReceived(MatchCurrencyStateChangedMailMessage message)
        {
            // Both states None always hides the element, before any mask check.
            if (message.PanelState == SpawnPanelStatusForCurrency.None &&
                message.ActorState == MatchAndActorStatusForCurrency.None)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(CheckState(message));
        }

        /// <summary>
        /// Stores the states first, so subclasses and helpers such as PanelIsOpened see this
        /// message's flags even when the check fails.
        /// </summary>
        protected virtual bool CheckState(MatchCurrencyStateChangedMailMessage message)
        {
            CurrentPanelState = message.PanelState;
            CurrentActorState = message.ActorState;

            return IsAvailable() && IsEnabledInThisMatch;
        }

        private bool IsAvailable()
        {
            // A subset test: every flag set in the message must also be set in the mask. With mask
            // A|B, a message with A passes and a message with A|C fails. A None state always
            // passes its own test.
            var arePanelStatesPermitted = (CurrentPanelState & _panelState) == CurrentPanelState;
            var areActorStatesPermitted = (CurrentActorState & _actorState) == CurrentActorState;
            return arePanelStatesPermitted && areActorStatesPermitted;
        }
    }
}
