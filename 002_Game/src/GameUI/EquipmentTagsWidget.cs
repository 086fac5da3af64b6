/*
 * Builds tag panels for an item from its tag ids, using a config to look up each tag's icon id and
 * localized title and description. Every tag gets a detailed widget. The brief area holds tag
 * icons up to a configured limit, and a single "more" stub marks the overflow.
 */
using Solvovel.App.Utils.Extensions;
using WWR.Items;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class EquipmentTagsWidget : EquipmentWidgetBase
    {
        [SerializeField]
        private ItemTagsConfig _config;

        /// <summary>
        /// Number of tag icons the brief area shows before the "more" stub.
        /// </summary>
        [SerializeField]
        private int _maxIconsInBriefMode = 4;

        protected virtual void AddItem (string iconName, string header = null, string description = null, string value = null, EquipmentTagQualifier qualifier = EquipmentTagQualifier.Resist)
        {
            GameObject brief = null;
            // With a limit of 4, tags one to four get icons and the fifth gets the stub, as each
            // brief item lands under BriefContent. From the sixth on, brief stays null and only
            // the detailed widget is added.
            if (BriefContent.transform.childCount == _maxIconsInBriefMode) 
            {
                brief = EquipmentWidgetFactory.CreateTagMoreStub();
            } 
            else if (BriefContent.transform.childCount < _maxIconsInBriefMode) 
            {
                brief = EquipmentWidgetFactory.CreateTagBrief(iconName);
            }
                  
            var detailed = EquipmentWidgetFactory.CreateTagDetailed(iconName, header, description);
            
            brief.May(x =>
                AddBriefItem (x, qualifier)
            );
            AddDetailedItem (detailed, qualifier);
            
        }

        public void Setup(IHaveTags item)
        {
            ClearItems();

            foreach (var tag in item.Tags)
            {
                // Each tag id is resolved through the config; its Id doubles as the icon name.
                var info = _config.GetTagById(tag);
                AddItem(info.Id, Localization.Localize(info.TitleLoc), Localization.Localize(info.DescriptionLoc), null, EquipmentTagQualifier.Resist);
            }

            // Forces layout right away so the detailed list has its final size after Setup.
            LayoutRebuilder.ForceRebuildLayoutImmediate(DetailedContent.GetComponent<RectTransform>());
        }
    }
}
