/*
 * Builds one skirmish entry for the mode chooser. Create loads the prefab, attaches it under the
 * given transform and hands it the queue model through SetParams. The description label uses the
 * player's custom skirmish description when one is set, and the model's key otherwise.
 */
using UnityEngine;
using BattleMechs.Client.Config.Modes;
using MVCS.Services.Modes;
using Solvovel.App.Components.Links.Common;
using Game.Localization;

/// <summary>
/// chooseskirmish element.
/// </summary>
public class ChooseSkirmishElement : GameUI.ChooseModeElement
{
    private const string ElementSkirmishPrefabPath = "UI/Popups/ChooseSkirmishElement";

    public static ChooseSkirmishElement Create(QueueModel queueParams, Transform transfrom)
    {
        var ui = UIUtils.InstantinateElement(ElementSkirmishPrefabPath).GetComponent<ChooseSkirmishElement>();      
        // Passing false keeps the prefab's local layout instead of its world position.
        ui.transform.SetParent(transfrom, false);

        ui.SetParams(queueParams);

        return ui;
    }

    protected override void SetupLabels()
    {
        // A null or empty custom description falls back to the model's DescriptionKey.
        var descriptionKey =
            string.IsNullOrEmpty(Player.CustomParamsData.SkirmishDescription)
                ? _model.DescriptionKey
                : Player.CustomParamsData.SkirmishDescription;

        _description.TrySetText(Localization.Localize(descriptionKey));
    }

    /// <summary>
    /// Left empty, so no inactive labels are changed.
    /// </summary>
    protected override void SetupInactiveLabels()
    {
    }
}
