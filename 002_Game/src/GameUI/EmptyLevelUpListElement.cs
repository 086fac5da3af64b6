/*
 * Builds a level-up list entry from a Player.LevelUpInfo, showing the new level and the soft and
 * hard currency rewards as formatted money strings.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class EmptyLevelUpListElement : AbstractLevelUpListElement
    {
        [SerializeField] private Text _levelLabel;
        [SerializeField] private Text _scLabel;
        [SerializeField] private Text _hcLabel;

        private const string PrefabPath = "UI/ListElements/LevelUp/EmptyLevelUpListElement";
        
        /// <summary>
        /// Same creation order as the other level-up elements: instantiate, Init (which calls
        /// Construct only for valid data), then parent under the given RectTransform.
        /// </summary>
        public static EmptyLevelUpListElement Create(Player.LevelUpInfo info, RectTransform parent)
        {
            var result = UIUtils.InstantinateElement(PrefabPath).GetComponent<EmptyLevelUpListElement>();
            result.Init(new LevelUpElementData(info));
            result.SetParent(parent);
            return result;
        }

        public override void Construct()
        {
            _levelLabel.text = Data.LevelUp.newLevel.ToString();
            _scLabel.text = UIUtils.GetFormattedStringForMoney(Data.LevelUp.rewardSC);
            _hcLabel.text = UIUtils.GetFormattedStringForMoney(Data.LevelUp.rewardHC);
        }
    }
}
