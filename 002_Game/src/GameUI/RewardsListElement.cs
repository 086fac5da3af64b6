/*
 * Shows one reward entry with an icon, a name, an amount and an info button. A hard-currency
 * amount takes priority, "N_DAY_WIN" rewards show a soft amount, and anything else shows "+100%".
 */
using Game.Localization;
using BattleMechs.Client.Message.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class RewardsListElement : BaseListElement
    {
        public Image iconImage;
        public Text nameText;
        public Text rewardText;
        public Image hcIcon;
        public Image scIcon;

        string _desc = string.Empty;

        Reward _reward;
        const string _rewardBonus = "+100%";

        public void SetValues(string nameKey, Sprite iconSprite, string desc, Reward reward)
        {
            _reward = reward;
            iconImage.sprite = iconSprite;

            // Any positive hard amount wins even for "N_DAY_WIN", although the name and info click
            // still follow the "N_DAY_WIN" path.
            if (reward.hardAmount > 0)
            {
                rewardText.text = UIUtils.GetFormatedStringForBigValues(reward.hardAmount);
                hcIcon.gameObject.SetActive(true);
            }
            else if (reward.rewardType.Equals("N_DAY_WIN"))
            {
                rewardText.text = UIUtils.GetFormatedStringForBigValues(reward.softAmount);
                scIcon.gameObject.SetActive(true);
            }
            else
            {
                rewardText.text = _rewardBonus;
            }
            if (reward.rewardType.Equals("N_DAY_WIN"))
            {
                // The count is formatted into the key before lookup, so nameKey must hold a
                // placeholder for it; the description is not stored in this case.
                nameText.text = Localization.GetText(string.Format(nameKey, reward.count));
                
            }
            else
            {
                nameText.text = Localization.GetText(nameKey);
                _desc = desc;
            }
        }

        public void OnInfoClick()
        {
            if (_reward.rewardType.Equals("N_DAY_WIN"))
            {
                // The popup receives count minus one, so a count of 3 passes 2.
                WinBonusPopup.Create(_reward.count - 1);
            }
            else
            {
                // For other rewards, nothing opens unless SetValues stored a non-empty
                // description.
                if (!string.IsNullOrEmpty(_desc))
                {
                    UniversalPopup.CreateSimple(_desc);
                }
            }
        }
    }
}
