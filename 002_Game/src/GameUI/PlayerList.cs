using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;
using SquadRelation = BattleMechs.Client.Api.V1.Squads2.Relation;

namespace GameUI
{
	/// <summary>
	/// The players the squad or duel screen offers to invite, filled into a DynamicScrollableList
	/// from the player's friends, his clanmates or his last battle; a row's button invites its
	/// player to the squad (PlayerContext.SquadManager) or to the player's duel team.
	/// </summary>
	public class PlayerList : IDataProvider
	{
		/// <summary>
		/// Where the players come from; the value is the accordion's button index.
		/// </summary>
		public enum FillingStrategy
		{
			Friends,
			ClanMembers,
			History,
			None
		}

		public enum ListType
		{
			Squad,
			Duel
		}

		private readonly DynamicScrollableList _list;
		private readonly Text _emptyLabel;
		private readonly GameObject _retryPanel;
		private readonly GameObject _loadingState;
		private readonly ListType _type;
		private readonly List<BasePlayerListElementData> _rows = new List<BasePlayerListElementData>();
		private FillingStrategy _strategy = FillingStrategy.None;
		private Action _onDataUpdated;
		private Holder _loading;
		private Holder _invite;

		public PlayerList(DynamicScrollableList list, Text emptyLabel, GameObject retryPanel = null, GameObject loadingState = null, ListType type = ListType.Squad)
		{
			_list = list;
			_emptyLabel = emptyLabel;
			_retryPanel = retryPanel;
			_loadingState = loadingState;
			_type = type;
			_list.AttachDataProvider(this);
		}

		/// <summary>
		/// Setting another source loads the list from it.
		/// </summary>
		public FillingStrategy Strategy
		{
			get { return _strategy; }
			set
			{
				_strategy = value;
				Refresh();
			}
		}

		/// <summary>
		/// Loads the players of the current source anew.
		/// </summary>
		public void Refresh()
		{
			ReleaseHolders();
			_rows.Clear();
			SetState(true, false);
			switch (_strategy)
			{
				case FillingStrategy.Friends:
					_loading = MenuContext.FriendsManager.GetFriends(friends =>
					{
						if (friends == null)
						{
							SetState(false, true);
							return;
						}
						foreach (var friend in friends.Values)
							AddRow(friend.Player);
						Show();
					});
					break;
				case FillingStrategy.ClanMembers:
					_loading = MenuContext.ClanController.UpdateMyClanDetails(() =>
					{
						if (MenuContext.ClanController.IsClanMember)
						{
							foreach (ClanParticipant participant in MenuContext.ClanController.MyClanInstance.Participants)
								if (participant.Player != null && participant.Player.Id != Player.id)
									AddRow(participant.Player);
						}
						Show();
					}, (status, code, message) => SetState(false, true));
					break;
				default:
					// No answer of the server carries the players of the last battle.
					Show();
					break;
			}
		}

		/// <summary>
		/// Drops the load and the invite under way.
		/// </summary>
		public void ReleaseHolders()
		{
			Holder.SafeRelease(ref _loading);
			Holder.SafeRelease(ref _invite);
		}

		public void RegisterDataUpdatedCallback(Action onDataUpdated)
		{
			_onDataUpdated = onDataUpdated;
		}

		public BaseListElementData GetData(int index)
		{
			return _rows[index];
		}

		public bool IsDataPresent(int index)
		{
			return index >= 0 && index < _rows.Count;
		}

		public bool TryToLoadMoreData(int sign, int start, Action finished)
		{
			return false;
		}

		private void AddRow(BattleMechs.Client.Api.V1.Players.Player player)
		{
			_rows.Add(new BasePlayerListElementData { index = _rows.Count, isLoaded = true, Player = player, Invited = IsInvited(player.Id), OnInvite = Invite });
		}

		private bool IsInvited(string playerId)
		{
			if (_type == ListType.Duel)
				return DuelManager.HasValidDuel && PlayerContext.DuelManager.Duel.MyTeam != null && PlayerContext.DuelManager.Duel.MyTeam.Slots.Exists(s => s.PlayerId == playerId);
			return SquadManager.HasActiveSquad && PlayerContext.SquadManager.Squad.InSquad(playerId);
		}

		private void Invite(BasePlayerListElementData row)
		{
			Action onSent = () =>
			{
				row.Invited = true;
				Show();
			};
			Holder.SafeRelease(ref _invite);
			if (_type == ListType.Duel)
				_invite = PlayerContext.DuelManager.InviteMate(row.Player.Id, onSent, null);
			else
				_invite = PlayerContext.SquadManager.Invite(row.Player.Id, SquadRelationOf(_strategy), onSent, null);
		}

		private static SquadRelation SquadRelationOf(FillingStrategy strategy)
		{
			return strategy == FillingStrategy.ClanMembers ? SquadRelation.Clan : strategy == FillingStrategy.History ? SquadRelation.History : SquadRelation.Friend;
		}

		private void Show()
		{
			SetState(false, false);
			if (_emptyLabel != null)
				_emptyLabel.gameObject.SetActive(_rows.Count == 0);
			if (_onDataUpdated != null)
				_onDataUpdated();
		}

		private void SetState(bool loading, bool failed)
		{
			if (_loadingState != null)
				_loadingState.SetActive(loading);
			if (_retryPanel != null)
				_retryPanel.SetActive(failed);
		}
	}
}
