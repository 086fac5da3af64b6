/*
 * Builds equipment info widgets from prefabs under UI/EquipmentWidgets. Each factory method
 * instantiates its prefab through UIUtils and fills the EquipmentTagElement on it with an icon
 * chosen by id and the given texts. It returns the GameObject, and the caller parents it.
 */
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;

namespace GameUI
{
    public static class EquipmentWidgetFactory
    {
        /// <summary>
        /// Tag widgets use the TagInfoPanel prefabs; stat widgets further below use the
        /// StatInfoPanel prefabs.
        /// </summary>
        const string BriefPrefabPath = "UI/EquipmentWidgets/TagInfoPanelBrief";
        const string DetailedPrefabPath = "UI/EquipmentWidgets/TagInfoPanelExtended";
        const string MoreStubPrefabPath = "UI/EquipmentWidgets/TagInfoPanelMore";

        const string BriefStatPrefabPath = "UI/EquipmentWidgets/StatInfoPanelBrief";
        const string DetailedStatPrefabPath = "UI/EquipmentWidgets/StatInfoPanelExtended";
        const string TextStatPrefabPath = "UI/EquipmentWidgets/StatInfoPanelPlainText";

        public static GameObject CreateStatBrief(string iconName, string value = null)
        {
            var tagGO = UIUtils.InstantinateElement(BriefStatPrefabPath);
            var widget = tagGO.GetComponent<EquipmentTagElement>();
            ChangeIconById.Change(iconName, widget.Icon.gameObject);
            // Value is optional; when it is null, the prefab's own text for the value is left as
            // it is.
            value.May(x => widget.Value.TrySetText(x));
            return tagGO;
        }

        public static GameObject CreateStatDetailed(string iconName, string value, string description)
        {
            var tagGO = UIUtils.InstantinateElement(DetailedStatPrefabPath);
            var widget = tagGO.GetComponent<EquipmentTagElement>();
            ChangeIconById.Change(iconName, widget.Icon.gameObject);
            widget.Description.TrySetText(description);
            widget.Value.TrySetText(value);

            return tagGO;
        }

        public static GameObject CreateStatText(string text)
        {
            var tagGO = UIUtils.InstantinateElement(TextStatPrefabPath);
            var widget = tagGO.GetComponent<EquipmentTagElement>();
            widget.Value.TrySetText(text);
            // Called after the text is set, so the height alignment can use the final text.
            widget.AlignTextHeight();
            return tagGO;
        }

        public static GameObject CreateTagBrief(string iconName)
        {
            var tagGO = UIUtils.InstantinateElement(BriefPrefabPath);
            var widget = tagGO.GetComponent<EquipmentTagElement>();
            ChangeIconById.Change(iconName, widget.Icon.gameObject);
            return tagGO;
        }

        /// <summary>
        /// The stub is returned unconfigured; it only marks that more tags exist than the brief
        /// area shows.
        /// </summary>
        public static GameObject CreateTagMoreStub ()
        {
            var tagGO = UIUtils.InstantinateElement(MoreStubPrefabPath);
            return tagGO;
        }

        public static GameObject CreateTagDetailed(string iconName, string headerText, string descriptionText)
        {
            var tagGO = UIUtils.InstantinateElement(DetailedPrefabPath);
            var widget = tagGO.GetComponent<EquipmentTagElement>();
            ChangeIconById.Change(iconName, widget.Icon.gameObject);
            widget.Header.TrySetText(headerText);
            widget.Description.TrySetText(descriptionText);
            return tagGO;
        }
    }
}
