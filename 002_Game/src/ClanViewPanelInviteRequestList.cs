/*
 * Lists pending clan invites and join requests as the data source of a DynamicScrollableList. The
 * list differs for clan members and non-members. DoRefresh first shows the cached controller data,
 * then asks the server for fresh data. The success callback sets FoundInvites and refreshes once
 * more without another request. Failure sets ErrorInvitesLoad and shows the error panel.
 * Notification mail about canceled or rejected invites triggers the same server update.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using NotificationType = BattleMechs.Client.Api.V1.NotificationType;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameTools;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ClanViewPanelInviteRequestList : ClanViewPanelElementListBase, IDataProvider, IMailSubscriber<ClanNotificationReceived>, IMailSubscriber<LocalClanMailMessage>
{
	private enum ClanViewPanelInviteRequestListState
	{
		Empty,
		FoundInvites,
		ErrorInvitesLoad,
	}

	[SerializeField]
	private BaseListElement ClanInviteRequestListElementPrefab;

	[SerializeField]
	private BaseListElement PlayerInviteRequestListElementPrefab;

	[SerializeField]
	protected GameObject _errorPanel;

	[SerializeField]
	protected GameObject _refreshPanel;

	private Action _onDataUpdated;

	private Holder _holder;

	private const string _invitesTag = "clan/invites_list_header";

	private const string _requestsTag = "clan/requests_list_header";

	private List<ClanListElementData> _clanData = new List<ClanListElementData>();

	/// <summary>
	/// Reset to Empty at the end of every DoRefresh, so only the call made by a request callback
	/// sees FoundInvites or ErrorInvitesLoad.
	/// </summary>
	private ClanViewPanelInviteRequestListState _state;

	public void MailReceived(ClanNotificationReceived message)
	{
		OnClanNotificationReceived(message.NotificationType);
	}

	public void MailReceived(LocalClanMailMessage message)
	{
		OnClanNotificationReceived(message.NotificationType);
	}

	private void OnClanNotificationReceived(NotificationType type)
	{
		if (type == NotificationType.ClanInviteCanceled || type == NotificationType.ClanInviteRejected)
		{
			RefreshRequestAndInvites();
		}
	}

	private void Start()
	{
		MailMessenger.Subscribe<ClanNotificationReceived>(this);
		MailMessenger.Subscribe<LocalClanMailMessage>(this);
	}

	private void OnDisable()
	{
		// Drops any pending request when the panel is hidden.
		Holder.SafeRelease(ref _holder);
	}

	private void OnDestroy()
	{
		MailMessenger.Unsubscribe<ClanNotificationReceived>(this);
		MailMessenger.Unsubscribe<LocalClanMailMessage>(this);
	}

	public override void DoRefresh()
	{
		MenuContext.ClanController.MarkAsViewed();
		_refreshPanel.SetActive(false);
		_errorPanel.SetActive(false);
		// Members see the clan-side row prefab and non-members the player-side one, so the prefab
		// is chosen anew on each refresh.
		_clanList.ElementPrefab = InviteRequestListElementPrefab;
		_clanData.Clear();
		_clanList.Clear(true);
		_clanList.AttachDataProvider(this);
		switch (_state)
		{
		case ClanViewPanelInviteRequestListState.Empty:
			FillDataFromClanController();
			RefreshRequestAndInvites();
			break;
		case ClanViewPanelInviteRequestListState.FoundInvites:
			FillDataFromClanController();
			break;
		case ClanViewPanelInviteRequestListState.ErrorInvitesLoad:
			_errorPanel.SetActive(true);
			break;
		}
		_state = ClanViewPanelInviteRequestListState.Empty;
	}

	public void RefreshRequestAndInvites()
	{
		// Skips starting a request while an earlier one is still held.
		if (!Holder.SafeCheck(_holder))
		{
			if (MenuContext.ClanController.IsClanMember)
			{
				_holder = MenuContext.ClanController.MyClanInstance.UpdateClanInvitesAndRequestsUnified(OnSuccessRefreshRequestAndInvites, OnRequestError, OnRequestError);
			}
			else
			{
				_holder = MenuContext.ClanController.UpdateMyInvitesAndRequestsUnified(OnSuccessRefreshRequestAndInvites, OnRequestError, OnRequestError);
			}
		}
	}

	private void OnSuccessRefreshRequestAndInvites()
	{
		_state = ClanViewPanelInviteRequestListState.FoundInvites;
		DoRefresh();
	}

	private void OnRequestError(int status, ResponseError code, ErrorMessage message)
	{
		_state = ClanViewPanelInviteRequestListState.ErrorInvitesLoad;
		DoRefresh();
	}

	private void FillDataFromClanController()
	{
		List<ClanInviteRequestUnified> invites;
		List<ClanInviteRequestUnified> requests;
		int index = 0;
		MyClan myClanInstance = MenuContext.ClanController.MyClanInstance;
		if (MenuContext.ClanController.IsClanMember)
		{
			invites = MenuContext.ClanController.MyClanInstance.RequestsAndInvites.list.FindAll((ClanInviteRequestUnified x) => x.Type == InviteRequestType.Invite);
			// For clan members, join requests are shown only from players whose league score
			// reaches the clan's minimal candidate rating.
			requests = MenuContext.ClanController.MyClanInstance.RequestsAndInvites.list.FindAll((ClanInviteRequestUnified x) => x.Type == InviteRequestType.Request && x.PlayerTarget.League.Scores >= MenuContext.ClanController.MyClanInstance.CandidateMinimalRating);
		}
		else
		{
			invites = MenuContext.ClanController.RequestsAndInvites.list.FindAll((ClanInviteRequestUnified x) => x.Type == InviteRequestType.Invite);
			requests = MenuContext.ClanController.RequestsAndInvites.list.FindAll((ClanInviteRequestUnified x) => x.Type == InviteRequestType.Request);
		}
		// Headers and rows share one index sequence. With 2 invites and 1 request: invites header
		// 0, invites 1 and 2, then index steps to 3 for the requests header and 4 for the request.
		if (invites.Count > 0)
		{
			AddRowToList(Localization.GetText("clan/invites_list_header", true), index);
			for (int i = 0; i < invites.Count; i++)
			{
				AddRowToList(invites[i], ++index);
			}
			index++;
		}
		if (requests.Count > 0)
		{
			AddRowToList(Localization.GetText("clan/requests_list_header", true), index);
			for (int j = 0; j < requests.Count; j++)
			{
				AddRowToList(requests[j], ++index);
			}
		}
		// index stays 0 only when both lists are empty, which shows the refresh panel.
		// _onDataUpdated is called without a null check, so RegisterDataUpdatedCallback must have
		// run first.
		if (index > 0)
		{
			_onDataUpdated();
		}
		else
		{
			_refreshPanel.SetActive(index == 0);
		}
	}

	private void AddRowToList(string titleText, int index)
	{
		ClanListElementData item = new ClanListElementData
		{
			Title = titleText,
			ElementType = ClanListElementType.Title,
			OnRowClick = null,
			index = index
		};
		_clanData.Add(item);
	}

	private void AddRowToList(ClanInviteRequestUnified inviteRequest, int index)
	{
		// A Type of zero gives an Invite row and any other value a JoinRequest row. Members' rows
		// open player popups, non-members' rows open clan popups.
		ClanListElementType elementType = ((inviteRequest.Type != 0) ? ClanListElementType.JoinRequest : ClanListElementType.Invite);
		Action<ClanListElementData> onRowClick = (MenuContext.ClanController.IsClanMember ? OnClanMemberClick : OnClanClick);
		if (!(_clanList == null))
		{
			List<ClanListElementData> list = _clanData;
			ClanListElementData clanListElementData = new ClanListElementData();
			clanListElementData.InviteRequest = inviteRequest;
			clanListElementData.ElementType = elementType;
			clanListElementData.OnRowClick = onRowClick;
			clanListElementData.Source = "ClanInviteRequestList";
			clanListElementData.index = index;
			list.Add(clanListElementData);
		}
	}

	private BaseListElement InviteRequestListElementPrefab
	{
		get
		{
			return (!MenuContext.ClanController.IsClanMember) ? PlayerInviteRequestListElementPrefab : ClanInviteRequestListElementPrefab;
		}
	}

	public void RegisterDataUpdatedCallback(Action onDataUpdated)
	{
		_onDataUpdated = onDataUpdated;
	}

	public BaseListElementData GetData(int index)
	{
		// Out-of-range indexes return null instead of throwing.
		return (index >= _clanData.Count || index < 0) ? null : _clanData[index];
	}

	public bool IsDataPresent(int index)
	{
		return index < _clanData.Count && index >= 0;
	}

	public bool TryToLoadMoreData(int sign, int start, Action finished)
	{
		// All rows are built up front, so no further paging is offered.
		return false;
	}
}
