/*
 * Lists the members of the player's own clan, online players first and offline ones after, as the
 * data source of a DynamicScrollableList. DoRefresh rebuilds every row from the clan's
 * participants, notifies the list, and scrolls to element 0. It also updates the online/total
 * counter and shows a shortcut for finding players when the clan is small and the viewer ranks
 * above Candidate.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameTools;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using ClanMemberRole = ClanRole;

public class ClanViewPanelMemberList : ClanViewPanelElementListBase, IDataProvider
{
	[SerializeField]
	private GameObject _searchPlayersShortcut;

	[SerializeField]
	private ClanEventPanel _eventPanel;

	private Action _onDataUpdated;

	private const int MaxMemberCountForHint = 3;

	private readonly ChangeClanPropertiesCommand _clanProperties = new ChangeClanPropertiesCommand();

	private List<ClanListElementData> _clanData = new List<ClanListElementData>();

	protected virtual void Awake()
	{
		_clanList.AttachDataProvider(this);
	}

	public override void DoRefresh()
	{
		_clanData.Clear();
		_clanList.Clear(true);
		_clanList.AttachDataProvider(this);
		MyClan myClanInstance = MenuContext.ClanController.MyClanInstance;
		// Two passes keep online members ahead of offline ones, each pass in participant order.
		myClanInstance.Participants.FindAll((ClanParticipant x) => x.Player.PlayerOnlineState != PlayerOnlineState.Offline).ForEach(AddRowToList);
		myClanInstance.Participants.FindAll((ClanParticipant x) => x.Player.PlayerOnlineState == PlayerOnlineState.Offline).ForEach(AddRowToList);
		// Called without a null check, so RegisterDataUpdatedCallback must have run through
		// AttachDataProvider above.
		_onDataUpdated();
		_clanList.ScrollElements(0);
		// With 5 participants of whom 2 are online, this shows "2/5".
		infoText.text = string.Format("{0}/{1}", GetOnlineClanMembersCount(), myClanInstance.Participants.Count);
		// The shortcut appears for 3 rows or fewer, and only when the viewer's role ranks above
		// Candidate.
		_searchPlayersShortcut.SetActive(_clanData.Count <= 3 && myClanInstance.MyRole > ClanMemberRole.Candidate);
		_eventPanel.TryShowClanExpansion();
	}

	public void RegisterDataUpdatedCallback(Action onDataUpdated)
	{
		_onDataUpdated = onDataUpdated;
	}

	public BaseListElementData GetData(int index)
	{
		return IsDataPresent(index) ? _clanData[index] : null;
	}

	public bool IsDataPresent(int index)
	{
		return index >= 0 && index < _clanData.Count;
	}

	public bool TryToLoadMoreData(int sign, int start, Action finished)
	{
		return false;
	}

	private void AddRowToList(ClanParticipant playerData)
	{
		ClanProfileWrapper clanProfileWrapper = new ClanProfileWrapper(MenuContext.ClanController.MyClanInstance);
		ClanPlayerProfileWrapper clanPlayerProfileWrapperData = new ClanPlayerProfileWrapper(clanProfileWrapper, playerData);
		_clanData.Add(new ClanListElementData
		{
			ClanPlayerProfileWrapperData = clanPlayerProfileWrapperData,
			ClanData = new ClanProfileWrapper(MenuContext.ClanController.MyClanInstance),
			ElementType = ClanListElementType.ClanMemberList,
			OnRowClick = OnClanMemberClick,
			index = _clanData.Count,
			Source = "ClanMembersList"
		});
	}

	public void OnAddClanMembersButtonClick()
	{
		UIScreen.Show(ScreensManager.Screens.ClanExpansion, null);
	}

	private int GetOnlineClanMembersCount()
	{
		int num = 0;
		for (int i = 0; i < MenuContext.ClanController.MyClanInstance.Participants.Count; i++)
		{
			ClanParticipant clanParticipant = MenuContext.ClanController.MyClanInstance.Participants[i];
			// Counts participants whose PlayerOnlineState is nonzero.
			if (clanParticipant.Player.PlayerOnlineState != 0)
			{
				num++;
			}
		}
		return num;
	}

	public void EditClanMoto()
	{
		// The same command object is passed to every slogan popup opened from this panel.
		EditClanSloganPopup.Create(_clanProperties);
	}
}
