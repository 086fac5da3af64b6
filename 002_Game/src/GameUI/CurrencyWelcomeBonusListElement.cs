/*
 * Builds one list entry announcing a currency welcome bonus from a Price reward. Create
 * instantiates the prefab, hands the reward to Init (which runs Construct only for valid data) and
 * parents the element. Construct then fills the title, description, amount and both icons with
 * either the gold or the silver variant.
 */
using Game;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class CurrencyWelcomeBonusListElement : AbstractLevelUpListElement
    {
        [SerializeField] private Text _titleLabel;
        [SerializeField] private Text _descriptionLabel;
        [SerializeField] private Text _countLabel;
        [SerializeField] private ChangeIconById _icon;
        [SerializeField] private ChangeIconById _currencyIcon;

        /// <summary>
        /// Resource path given to UIUtils.InstantinateElement; the prefab there must carry this
        /// component for Create to work.
        /// </summary>
        private const string PrefabPath = "UI/ListElements/LevelUp/CurrencyWelcomeBonusListElement";
        
        private const string ImageSilverId = "art_WelcomeBonus_Ag";
        private const string IconSilverId = "silver_currency_icon";
        private const string ImageGoldId = "art_WelcomeBonus_Au";
        private const string IconGoldId = "gold_currency_icon";

        public static CurrencyWelcomeBonusListElement Create(Price reward, RectTransform parent)
        {
            var result = UIUtils.InstantinateElement(PrefabPath).GetComponent<CurrencyWelcomeBonusListElement>();
            result.Init(new LevelUpElementData(reward));
            result.SetParent(parent);
            return result;
        }
        
        public override void Construct()
        {
            // Hard currency takes precedence: a reward holding both HARD and SOFT shows only the
            // gold variant with the HARD amount. With neither, no branch runs and the labels and
            // icons keep their prefab content.
            if (Data.Reward.Has(Price.CurrencyType.HARD))
            {
                _titleLabel.text = Localization.GetText("hangar/welcome_bonus/gold_title", true);
                _descriptionLabel.text = Localization.GetText("hangar/welcome_bonus/gold_desc", false);
                _countLabel.text = Data.Reward.Get(Price.CurrencyType.HARD).ToString();
                ChangeIconById.Change(ImageGoldId, _icon.gameObject);
                ChangeIconById.Change(IconGoldId, _currencyIcon.gameObject);
            }
            else if (Data.Reward.Has(Price.CurrencyType.SOFT))
            {
                _titleLabel.text = Localization.GetText("hangar/welcome_bonus/silver_title", true);
                _descriptionLabel.text = Localization.GetText("hangar/welcome_bonus/silver_desc", false);
                _countLabel.text = Data.Reward.Get(Price.CurrencyType.SOFT).ToString();
                ChangeIconById.Change(ImageSilverId, _icon.gameObject);
                ChangeIconById.Change(IconSilverId, _currencyIcon.gameObject);
            }
        }
    }
}
