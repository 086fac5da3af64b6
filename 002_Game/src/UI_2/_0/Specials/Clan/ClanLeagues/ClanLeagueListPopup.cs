using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using GameUI;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan.ClanLeagues
{
	/// <summary>
	/// The clan leagues' divisions as the server set them, each a copy of the row prototype with the
	/// division's icon and name.
	/// </summary>
	public class ClanLeagueListPopup : GameUI.Window
	{
		private const string PrefabPath = "UI/Popups/Clans/ClanLeagueListPopup";

		[SerializeField]
		private LeagueIcon _rowProto;

		public static ClanLeagueListPopup Create()
		{
			return UIUtils.InstantinateElement<ClanLeagueListPopup>(PrefabPath);
		}

		public override void OnShow()
		{
			base.OnShow();

			List<DivisionInfo> divisions;
			if (MenuContext.LeagueManager.Leagues == null || !MenuContext.LeagueManager.Leagues.TryGetValue(LeagueManager.LeagueType.Clan, out divisions))
			{
				return;
			}
			foreach (DivisionInfo division in divisions)
			{
				LeagueIcon row = Instantiate(_rowProto, _rowProto.transform.parent);
				row.gameObject.SetActive(true);
				row.TrySetDivision(division);
				Text name = row.GetComponentInChildren<Text>();
				if (name != null)
				{
					name.text = LeagueLocUtils.GetDivisionName(division, LeagueManager.LeagueType.Clan);
				}
			}
		}
	}
}
