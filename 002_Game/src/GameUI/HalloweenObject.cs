/*
 * Tracks whether the Halloween festival is still running for one scene object or popup. Once a
 * festival update shows the festival has ended, it hides the object or calls back the popup.
 */
using UnityEngine;
using System;
using Game.Mail;

namespace GameUI
{
    public class HalloweenObject : MonoBehaviour, IMailSubscriber<FestivalUpdatedMailMessage>
    {
        public enum Type { Object, Popup };
        [SerializeField] private Type _type;

        /// <summary>
        /// Popups attach their Close method here; it is raised only when the component is of the
        /// Popup type.
        /// </summary>
        public Action _onMailMessageReceived;

        private void OnEnable()
        {
            // Subscribes only while the festival is active. An Object found inactive at enable
            // time is hidden at once, while a Popup is left as it is.
            if (Game.Core.MenuContext.FestivalManager.IsFestivalActive<HalloweenFestival>())
            {
                MailMessenger.Subscribe<FestivalUpdatedMailMessage>(this);
            }
            else if (_type == Type.Object)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            MailMessenger.Unsubscribe<FestivalUpdatedMailMessage>(this);
        }

        public void MailReceived(FestivalUpdatedMailMessage mailMessage)
        {

            // Updates for other festivals are ignored, and so are updates that leave Halloween
            // active.
            if (mailMessage.FesivalType != "HALLOWEEN")
            {
                return;
            }

            if (Game.Core.MenuContext.FestivalManager.IsFestivalActive<HalloweenFestival>())
            {
                return;
            }

            switch (_type)
            {
                case Type.Object:
                    gameObject.SetActive(false);
                    break;
                case Type.Popup:
                    if (_onMailMessageReceived != null)
                    {
                        _onMailMessageReceived();
                    }
                    break;
            }
        }
    }
}
