using System.Collections.Generic;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.DataGroup;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan
{
	/// <summary>
	/// The scrolled league list of SelectLeaguePopup: a row per league, its toggle on for the
	/// selected one; turning a row's toggle on selects its league.
	/// </summary>
	public class LeagueSelectionDataGroup : DynamicDataGroup<LeagueSelectionListElement, LeagueSelectionDataGroup.Row>
	{
		public void SetData(IEnumerable<LeagueSelectionListElement> data)
		{
			base.SetData(new List<LeagueSelectionListElement>(data));
		}

		public class Row : LinkNode, IItemRenderer<LeagueSelectionListElement>
		{
			private LeagueSelectionListElement _data;

			public void SetData(LeagueSelectionListElement data)
			{
				_data = data;
				RequireComponent<Text>("#name").text = LeagueLocUtils.GetDivisionName(data.Division, LeagueManager.LeagueType.Clan);
				Toggle toggle = RequireComponent<Toggle>("#toggle");
				toggle.onValueChanged.RemoveListener(OnToggle);
				toggle.isOn = data.IsSelected;
				toggle.onValueChanged.AddListener(OnToggle);
			}

			private void OnToggle(bool isOn)
			{
				if (isOn)
				{
					_data.Select();
				}
			}
		}
	}
}
