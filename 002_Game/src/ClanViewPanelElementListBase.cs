/*
 * Base for clan panels built on a DynamicScrollableList, supplying the shared row click handlers
 * that open clan or player popups. Rows carrying an invite or request open popups for that invite.
 * Other rows open popups for the clan or player itself.
 */
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ClanViewPanelElementListBase : BaseInfoPanelElement
{
	[SerializeField]
	protected DynamicScrollableList _clanList;

	[SerializeField]
	protected Scrollbar _scrollBar;

	protected IEnumerator _scrollToTopInstance;

	/// <summary>
	/// Passed by ref to the profile request and released on destroy, so a pending profile fetch is
	/// dropped with the panel.
	/// </summary>
	private Holder _playerProfilerHolder = new SimpleHolder();

	public virtual void DoRefresh()
	{
	}

	public virtual void ClearList()
	{
		_clanList.Clear(true);
	}

	protected virtual void OnClanClick(ClanListElementData element)
	{
		if (element.InviteRequest == null)
		{
			// The player's own clan opens directly. Any other clan first needs the player's
			// profile so the popup can treat the player as a candidate.
			if (MenuContext.ClanController.IsClanMember && MenuContext.ClanController.MyClanInstance.Id == element.ClanData.Id)
			{
				ClanBasePopup.Create(element.ClanData, element.Source);
				return;
			}
			MenuContext.CoreGameUI.ShowLoadingSplash(true);
			ApplicationContext.ProfileManager.GetPlayerProfile(Player.id, delegate(Holder holder, Dictionary<string, PlayerProfile> profiles)
			{
				MenuContext.CoreGameUI.HideLoadingSplash();
				holder.SafeRelease();
				// Reads the profile map by the player's own id, the id that was requested.
				ClanCandidateWrapper data = new ClanCandidateWrapper(element.ClanData, profiles[Player.id].Player);
				ClanBasePopup.Create(data, element.Source);
			}, delegate(Holder holder, GetPlayerProfilesFailReason reason)
			{
				MenuContext.CoreGameUI.HideLoadingSplash();
				holder.SafeRelease();
			}, ref _playerProfilerHolder, false);
		}
		else
		{
			ClanBasePopup.Create(element.InviteRequest, element.Source);
		}
	}

	protected virtual void OnClanMemberClick(ClanListElementData element)
	{
		if (element.InviteRequest == null)
		{
			string id = element.ClanPlayerProfileWrapperData.Player.Id;
			ClanPlayerProfileWrapper data = element.ClanPlayerProfileWrapperData;
			// For a member of the player's own clan, the clan's stored member record replaces the
			// row's copy.
			if (MenuContext.ClanController.IsClanMember && MenuContext.ClanController.MyClanInstance.IsPlayerClanMember(id))
			{
				data = MenuContext.ClanController.MyClanInstance.GetClanMemberById(id);
			}
			ClanPlayerBasePopup.Create(data, element.Source);
		}
		else
		{
			ClanPlayerBasePopup.Create(element.InviteRequest, element.Source);
		}
	}

	private void OnDestroy()
	{
		_playerProfilerHolder.SafeRelease();
	}
}
