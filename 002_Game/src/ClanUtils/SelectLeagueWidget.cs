/*
 * Shows a clan division's name and icon, and lets the user change it through a popup. Clicking the
 * optional button calls OnClick, which opens the popup preset with the current division. The
 * popup's result is stored through SetLeague, and LeagueSelected is then raised with the stored
 * SelectedLeague. SetVisible shows the widget only while clan leagues are available and a division
 * is set.
 */
#region Using
using System;
using Battlemechs.Messages;
using ClanUtils;
using Game.Core;
using GameUI;
using BattleMechs.Client.Api.Messages;
using BattleMechs.Client.Api.Messages.Clans;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using BattleMechs.ClientServices.Api;
using BattleMechs.ClusterClient;
using BattleMechs.ClusterClient.Interface;
using Game;
using Game.Common;
using Solvovel.App.Items.Client;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Scripts.GameUI.Matchmaking;
using Scripts.Helpers;
using Scripts.Utils;
using UI_2._0.Specials.Clan;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ClanInfo = BattleMechs.Client.Message.ClanInfo;
using Text = UnityEngine.UI.Text;
#endregion
namespace ClanUtils
{
	public class SelectLeagueWidget : MVCS.View.Widget
	{
		[Serializable]
		public class LeagueSelectedAction : UnityEngine.Events.UnityEvent<DivisionInfo>
		{
		}

		#region Fields
		[SerializeField]
		private Text _leagueName;

		[SerializeField]
		private LeagueIcon _icon;
		
		[Header("Optional")]
		[Space(5)]
		[SerializeField]
		private Button _button;
		#endregion
		
		public LeagueSelectedAction LeagueSelected;

		public DivisionInfo SelectedLeague { get; private set; }

		#region Unity lifecycle
		private void Awake()
		{
			SetRoot();

			if (_button != null)
			{
				// The listener is tied to the widget's lifetime through DisposeWith, so it goes
				// away with the widget.
				_button
					.onClick
					.MapListener(OnClick)
					.DisposeWith(this);
			}
		}
		#endregion

		private void SetLeague(string league)
		{
			// Looks up the clan league list by its League string. When no entry matches, null is
			// passed on and clears the selection.
			var selectedLeague = MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Clan].Find(x => x.League == league);
			SetLeague(selectedLeague);
		}

		public void SetLeague(DivisionInfo league)
		{
			SelectedLeague = league;

			// A null division clears SelectedLeague but leaves the label and icon showing the
			// previous one.
			if (SelectedLeague == null) return;

			_leagueName.text = league.GetDivisionName(LeagueManager.LeagueType.Clan);
			_icon.TrySetDivision(league);
		}

		public void SetVisible(bool isVisible)
		{
			// All three conditions must hold. For example, with clan leagues unavailable the
			// widget stays hidden even when isVisible is true.
			gameObject.SetActive(MenuContext.LeagueManager.IsClanLeagueAvailable && SelectedLeague != null && isVisible);
		}

		private void OnLeagueSelectionFinished(string league)
		{
			// The string argument is ignored; listeners get the DivisionInfo that the Then step
			// stored.
			LeagueSelected.Invoke(SelectedLeague);
		}

		public void OnClick()
		{
			// In the promise chain, Then applies the popup's result before Done runs
			// OnLeagueSelectionFinished, so the event carries the new selection.
			SelectLeaguePopup.Create(SelectedLeague).
				Then(x => SetLeague(x)).
				Done(OnLeagueSelectionFinished);
		}
	}
}
