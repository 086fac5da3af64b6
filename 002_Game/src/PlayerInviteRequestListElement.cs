/*
 * List row for a clan invite or a join request, plus a title-row variant. RefreshField first hides
 * every child of the container, then re-enables only the parts that the element type needs. Invite
 * and request rows choose a left icon by status, rejected or not. Both then fill the same clan
 * fields through SetupInviteRequestRow.
 */
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using Game.Localization;
using Scripts.GameUI;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInviteRequestListElement : ClanListElementBase
{
    [SerializeField]
    protected Image LeftSideIconRequest;
    [SerializeField]
    protected Image LeftSideIconInvite;
    [SerializeField]
    protected Image LeftSideIconRejected;
    [SerializeField]
    protected Text RowTitle;
    [SerializeField]
    protected Text Participants;
    [SerializeField]
    protected Text ClanTag;
    [SerializeField]
    private Text _clanId;
    [SerializeField]
    private GameObject _namePanel;

	protected override void RefreshField()
    {
        // With no container assigned, the refresh is skipped entirely and the row keeps its
        // previous state.
        if (_container == null)
        {
            return;
        }

        // Every child is hidden first, so a reused row cannot keep parts of its previous element
        // type visible.
        for (var i = 0; i < _container.childCount; i++)
        {
            _container.GetChild(i).gameObject.SetActive(false);
        }

	    switch (ElementType)
	    {
            case ClanListElementType.Request:
		        // A rejected request gets the rejected icon in place of the request icon; exactly
		        // one left icon is shown per row.
		        if (InviteRequest.Status == ClanMembershipStatus.Rejected)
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
                // Same choice as for requests, but the non-rejected case uses the invite icon.
                if (InviteRequest.Status == ClanMembershipStatus.Rejected)
                {
                    LeftSideIconRejected.gameObject.SetActive(true);
                }
                else{
                    LeftSideIconInvite.gameObject.SetActive(true);
                }
				
			    SetupInviteRequestRow();
	            break;
           	case ClanListElementType.Title:
                // Title rows turn off the row's own background Image and show only the title text.
                GetComponent<Image>().enabled = false;
                RowTitle.gameObject.SetActive(true);
                RowTitle.text = Title;
                break;
            default:
                // Any other element type leaves the content hidden through HideContent.
                HideContent();
                break;
        }
	}

    private void SetupInviteRequestRow()
    {
        // Odd and even rows alternate transparency, based on the element data.
        SetTransparency(ElementData.IsOdd);
        NameLabel.transform.parent.gameObject.SetActive(true);
        ClanTag.gameObject.SetActive(true);
        Participants.gameObject.SetActive(true);
        BlueArrow.gameObject.SetActive(true);
        _namePanel.SetActive(true);

        // When the clan reports no capacity, the global maximum from the clan settings is used.
        // For example, with 12 participants, no capacity and a setting of 30, the row shows
        // "12/30".
        var clanCapacity = InviteRequest.ClanTarget.Capacity != null ? InviteRequest.ClanTarget.Capacity : ClanController.ClanSettings.MaxClanParticipantsCount;
        Participants.text = string.Format("{0}/{1}", InviteRequest.ClanTarget.ParticipantsCount, clanCapacity);
        NameLabel.text = InviteRequest.ClanTarget.Name;
        ClanTag.text = string.Format("[{0}]", InviteRequest.ClanTarget.Abbreviation);
        _clanId.text = InviteRequest.ClanTarget.Id.ToString();
    }
}
