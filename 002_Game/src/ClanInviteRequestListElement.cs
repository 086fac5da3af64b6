/*
 * Renders one entry of the invite and request list, either a player row or a section title. Each
 * refresh first hides all content and then turns on only what the type needs, so nothing from an
 * earlier refresh stays visible. Request and invite rows differ only in their left icon, and a
 * rejected status replaces either icon with the rejected one.
 */
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ClanInviteRequestListElement : ClanListElementBase
{
	[SerializeField] protected Image LeftSideIconRequest;
	[SerializeField] protected Image LeftSideIconInvite;

	// Reject icon
	[SerializeField] protected Image LeftSideIconRejected;

	// Invites, requests row title
	[SerializeField] protected Text RowTitle;

	// General data

	[SerializeField] protected Image LevelIcon;
	[SerializeField] protected Text LevelLabel;

	[SerializeField] private GameObject _namePanel;

	private Image _background;
	protected override void Awake()
	{
		_background = GetComponent<Image>();
		base.Awake();
	}

	protected override void RefreshField()
	{
		HideContent();
		switch (ElementType)
		{
			case ClanListElementType.Request:
				// A rejected status shows the rejected icon instead of the request icon.
				_background.enabled = true;
				if (InviteRequest.Status == BattleMechs.Client.Api.V1.Clans.ClanMembershipStatus.Rejected)
				{
					LeftSideIconRejected.gameObject.SetActive(true);
				}
				else
				{
					LeftSideIconRequest.gameObject.SetActive(true);
				}
				SetupInviteRequestRow();
				break;

			case ClanListElementType.Invite:
				_background.enabled = true;
				if (InviteRequest.Status == BattleMechs.Client.Api.V1.Clans.ClanMembershipStatus.Rejected)
				{
					LeftSideIconRejected.gameObject.SetActive(true);
				}
				else
				{
					LeftSideIconInvite.gameObject.SetActive(true);
				}
				SetupInviteRequestRow();
				break;

			case ClanListElementType.Title:
				_background.enabled = false;
				RowTitle.gameObject.SetActive(true);
				RowTitle.text = Title;
				break;

			default:
				// HideContent already ran at the top, so any other type ends up as an empty row.
				HideContent();
				break;
		}
	}

	private void SetupInviteRequestRow()
	{
		NameLabel.gameObject.SetActive(true);
		ScoreIcon.gameObject.SetActive(true);
		ScoreLabel.gameObject.SetActive(true);
		LevelIcon.gameObject.SetActive(true);
		BlueArrow.gameObject.SetActive(true);
		_namePanel.gameObject.SetActive(true);

		LevelLabel.text = InviteRequest.PlayerTarget.Level.ToString();
		NameLabel.text = InviteRequest.PlayerTarget.Name;
		// A player without a league division gets no score label, and scores are read only when a
		// division exists.
		if (InviteRequest.PlayerTarget.League.Division != null)
		{
			int score = InviteRequest.PlayerTarget.League.Scores;
			ScoreLabel.text = UIUtils.GetStringForScores(score);
		}
		else
		{
			ScoreLabel.gameObject.SetActive(false);
		}
		// Row transparency follows the odd or even flag in the shared element data.
		SetTransparency(ClanElementData.IsOdd);
	}
}
