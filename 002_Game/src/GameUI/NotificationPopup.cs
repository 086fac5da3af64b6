/*
 * Popup with a title, a description and an optional reward line showing a silver, gold or RP icon
 * with an amount. The short Create overload passes only an OK callback, a silver reward type and
 * an amount of 0. The full overload instantiates the prefab, binds the callbacks through the
 * Window base and then fills the content with SetParams.
 */
using System;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class NotificationPopup : Window
    {
        public Text _title;
        public Text _description;

        public Image _silverIcon;
        public Image _goldIcon;
        public Image _rpIcon;
        public Text _rewardAmount;

        public GameObject _infoPanel;
        public GameObject _rewardPanel;

        public static NotificationPopup Create(string title, string description, Action onOk)
        {
            return Create(onOk, null, null, title, description, QuestListElement.RewardType.Silver, 0);
        }

        public static NotificationPopup Create(Action onOk, Action onCancel, Action onHide, string title, string description, QuestListElement.RewardType type, int amount)
        {
            GameObject resultPanelObj = UIUtils.InstantinateElement("UI/Popups/NotificationPopup");
            NotificationPopup answer = resultPanelObj.GetComponent<NotificationPopup>();
            answer.Bind(onOk, onCancel, onHide);
            answer.SetParams(title, description, type, amount);

            return answer;
        }

        public void SetParams(string title, string description, QuestListElement.RewardType type, int amount)
        {
            // Panel visibility, traced: description "Hi" with amount 0 shows info only; "Hi" with
            // amount 50 shows both panels; an empty description with amount 50 shows the reward
            // only; an empty description with amount 0 shows both.
            _infoPanel.SetActive((!string.IsNullOrEmpty(description) || amount <= 0));
            _rewardPanel.SetActive((string.IsNullOrEmpty(description) || amount > 0));

            _title.text = title;
            _description.text = description;
            _rewardAmount.text = UIUtils.GetStringForBigValues(amount);

            // Each case turns on exactly one icon, and a type outside these three leaves the icons
            // unchanged. Only RP also recolours the amount and disables its Shadow; the other
            // cases do not touch the colour or the shadow.
            switch (type)
            {
                case QuestListElement.RewardType.Silver:
                    _silverIcon.gameObject.SetActive(true);
                    _goldIcon.gameObject.SetActive(false);
                    _rpIcon.gameObject.SetActive(false);
                    break;
                case QuestListElement.RewardType.Gold:
                    _silverIcon.gameObject.SetActive(false);
                    _goldIcon.gameObject.SetActive(true);
                    _rpIcon.gameObject.SetActive(false);
                    break;
                case QuestListElement.RewardType.RP:
                    _silverIcon.gameObject.SetActive(false);
                    _goldIcon.gameObject.SetActive(false);
                    _rpIcon.gameObject.SetActive(true);
                    // The RGB channels are given as 0–255 values divided by 255 to fit Color's 0–1
                    // range.
                    _rewardAmount.color = new Color(1f / 255f, 48f / 255f, 103f / 255f, 255f);
                    _rewardAmount.GetComponent<Shadow>().enabled = false;
                    break;
            }
        }
    }
}
