/*
 * Builds the stat panels for an item that exposes stats. Each stat record from GetStats is
 * converted to an ItemInfoData and becomes a brief widget for the false set and a detailed widget
 * for the true set. The item's description is added as a plain-text widget after the detailed
 * stats. Setup clears previous widgets first, so it can be called again to rebuild.
 */
using Solvovel.App.Utils.Extensions;
using BattleMechs.Client.Message;
using WWR.Items;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class EquipmentStatsWidgets : EquipmentWidgetBase
    {
        /// <summary>
        /// Format key for a stat's description text; with an icon name of "armor" it gives the
        /// localization key "armor_desc".
        /// </summary>
        const string DescKeyPattern = "{0}_desc";
        /// <summary>
        /// Stat name whose string value replaces both the displayed value and the icon name.
        /// </summary>
        const string EffectType = "effectKind";

        public void Setup (IHaveStats item)
        {
            // Drops the widgets of any previous item so repeated calls do not pile up.
            ClearItems ();
            item
                .GetStats (false)
                .Map(ToItemInfoData)
                .ForEach(AddBriefItem);
            item
                .GetStats (true)
                .Map (ToItemInfoData)
                .ForEach (AddDetailedItem);

            // Appended last, so the description text sits below all detailed stat rows.
            var widget = EquipmentWidgetFactory.CreateStatText (
                    (item as IHaveCommonInfo).May(x => x.Description)
                );
            AddDetailedItem(widget, EquipmentTagQualifier.Resist);
            
            // Rebuilds the layout at once so sizes read right after Setup already reflect the new
            // children.
            LayoutRebuilder.ForceRebuildLayoutImmediate (DetailedContent.GetComponent<RectTransform>());
        }

        private class ItemInfoData
        {
            public string IconName;
            public string Description;
            public string Value;
        }

        void AddDetailedItem (ItemInfoData item)
        {
            var widget = EquipmentWidgetFactory.CreateStatDetailed (item.IconName, item.Value, item.Description);
            AddDetailedItem (widget, EquipmentTagQualifier.Resist);
            
        }

        void AddBriefItem (ItemInfoData item)
        {
            var widget = EquipmentWidgetFactory.CreateStatBrief (item.IconName, item.Value);
            AddBriefItem (widget, EquipmentTagQualifier.Resist);
        }

        /// <summary>
        /// An integer value wins over a double; if neither is set the value stays empty unless the
        /// effect-kind or unit branches fill it.
        /// </summary>
        static ItemInfoData ToItemInfoData (ValueWithNameAndUnit info)
        {
            var value = string.Empty;
            var iconName = info.Name;

            if (info.IntValue != null)
            {
                value = UIUtils.GetStringForBigValues(info.IntValue.Value);
            }
            else if (info.DoubleValue != null)
            {
                // Invariant culture keeps the decimal point as "." whatever the device locale, so
                // 1.5 never shows as "1,5".
                value = info.DoubleValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // For the effect-kind stat with StrValue "x", the value becomes Localize("x") and the
            // icon and description key switch to "x" and "x_desc".
            if (info.Name == EffectType && !string.IsNullOrEmpty(info.StrValue))
            {
                value = Localization.Localize(info.StrValue);
                iconName = info.StrValue;
            }

            if (!string.IsNullOrEmpty(info.UnitKey))
            {
                // The localized unit follows a space, so value "12" with a unit localized as "m"
                // shows "12 m".
                value += string.Format(" {0}", Localization.Localize(info.UnitKey));
            }
            
            return new ItemInfoData ()
            {
                IconName = iconName,
                Description = Localization.Localize(string.Format(DescKeyPattern, iconName)),
                Value = value,
            };
        }
    }
}
