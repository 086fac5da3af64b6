/*
 * Binds a dynamic data group to flag icon data and renders each entry with
 * CountryListItemRenderer.
 */
using Solvovel.App.Components.Links.DataGroup;

using UI_2.Scripts.Common.LabelsConfigurator;

using UnityEngine;

namespace UI_2._0.Specials.Clan
{
    public class CountryListDataGroup : DynamicDataGroup<GameUI.FlagIconInfo, CountryListItemRenderer> {}
}
