/*
 * Shows one candidate in the squad invite list: a friend, a clan member or a player from the last
 * match. refreshField releases any pending invite holder and resets every icon. It then fills
 * level, name and relation icons from the data that matches ElementType and sets the online dot.
 * Last it calls CheckState, which maps the player's current squad slot to a list state.
 * RefreshState turns that state into add, waiting or disabled visuals. OnAddPlayerClick sends an
 * invite through SquadManagerV2 and keeps the returned holder until the next refresh or destroy.
 */
using System;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;
using Game.Localization;
using GameUI;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class SquadListElement_V2 : BaseSquadListElement {
    /// <summary>
    /// The holder returned by the last invite. It is released through Holder.SafeRelease before
    /// each refresh and in OnDestroy.
    /// </summary>
    private Holder _inviteHolder;

    [SerializeField]
    private Transform _relationContainer;

    [SerializeField]
    private Image _yourTeamIcon;

    [SerializeField]
    private Image _enemyTeamIcon;

    [SerializeField]
    private Image _facebookFriend;

    [SerializeField]
    private Image _GCFriend;

    [SerializeField]
    private Image _leaderIcon;

    [SerializeField]
    private Image _officerIcon;

    [SerializeField]
    private Image _levelIcon;

    [SerializeField]
    private Text _levelLabel;

    [SerializeField]
    private Text _nameLabel;

    [SerializeField]
    private Image _leftSideIconGreenPoint;

    [SerializeField]
    private Image _leftSideIconRedPoint;

    [SerializeField]
    private Button _addPlayerIcon;

    [SerializeField]
    private Image _addPlayerPlusIcon;

    [SerializeField]
    private Image _waitingPlayerIcon;

    [SerializeField]
    private HorizontalLayoutGroup _row;


    /// <summary>
    /// White at half alpha, used to tint the plus icon in the Disabled state.
    /// </summary>
    private readonly Color _disabledWhiteColor = new Color(1, 1, 1, 0.5f);

    /// <summary>
    /// Gives the element a SquadListElementData at once, so ElementData is set before any Replicate
    /// call.
    /// </summary>
    public SquadListElement_V2() {
        ElementData = new SquadListElementData();
    }

    /// <summary>
    /// Takes the other element's ElementData, then redraws from it.
    /// </summary>
    public override void Replicate(BaseListElement replicantFather) {
        ElementData = ((SquadListElement_V2)replicantFather).ElementData;
        refreshField();
    }

    /// <summary>
    /// The explicit cast throws if the data is not a SquadListElementData.
    /// </summary>
    public override void Replicate(GameUI.BaseListElementData replicantData) {
        ElementData = (SquadListElementData)replicantData;
        refreshField();
    }

    public override void AddedAsComponent() {
        refreshField();
    }

    public override void OnAddPlayerClick() {
        // SetWaitingState is the callback, so the row switches to Waiting when the manager calls
        // it. The returned holder is assigned to _inviteHolder.
        _inviteHolder = PlayerContext.SquadManagerV2.Invite(PlayerId, ElementType,
            SetWaitingState);
    }

    public void OnRowClicked() {
        ClanPlayerProfileWrapper playerWrapper = null;
        // Each relation reads its own data property. For any other ElementType the wrapper is
        // still null when the popup is created.
        switch (ElementType) {
            case Relation.Friends:
                playerWrapper = new ClanPlayerProfileWrapper(FriendData);
                break;

            case Relation.Clan:
                playerWrapper = new ClanPlayerProfileWrapper(ClanPlayerProfileWrapperData);
                break;

            case Relation.LastMatch:
                playerWrapper = new ClanPlayerProfileWrapper(PlayerFromLastBattleData);
                break;
        }

        ClanPlayerBasePopup.Create(playerWrapper, "Squads");
    }

    protected override void OnDestroy() {
        // Releases the pending invite holder before the base class cleans up.
        Holder.SafeRelease(ref _inviteHolder);
        base.OnDestroy();
    }

    public override void RefreshState() {
        // Default and Disabled both show the add button and differ only in whether it can be
        // clicked and in the plus-icon tint. Waiting swaps the add button for the waiting icon,
        // and Ready hides both.
        switch (State) {
            case SquadListElementState.Default:
                _addPlayerIcon.gameObject.SetActive(true);
                _addPlayerIcon.interactable = true;
                _addPlayerPlusIcon.color = Color.white;
                _waitingPlayerIcon.gameObject.SetActive(false);
                break;
            case SquadListElementState.Waiting:
                _waitingPlayerIcon.gameObject.SetActive(true);
                _addPlayerIcon.gameObject.SetActive(false);
                break;
            case SquadListElementState.Ready:
                _addPlayerIcon.gameObject.SetActive(false);
                _waitingPlayerIcon.gameObject.SetActive(false);
                break;
            case SquadListElementState.Disabled:
                _addPlayerIcon.gameObject.SetActive(true);
                _addPlayerIcon.interactable = false;
                _addPlayerPlusIcon.color = _disabledWhiteColor;
                break;
        }
    }

    private void refreshField() {
        // Drops the invite holder tied to the previous data before the row is drawn again.
        Holder.SafeRelease(ref _inviteHolder);
        _relationContainer.gameObject.SetActive(true);
        // Left padding 8 leaves room for the relation icons. A clan member who is neither officer
        // nor owner hides the container and uses 16 instead.
        _row.padding.left = 8;
        // Every relation icon starts hidden, so only the ones chosen below appear.
        for (var i = 0; i < _relationContainer.childCount; i++) {
            var child = _relationContainer.GetChild(i);
            child.gameObject.SetActive(false);
        }
        _addPlayerIcon.gameObject.SetActive(false);
        _waitingPlayerIcon.gameObject.SetActive(false);
        _leftSideIconGreenPoint.gameObject.SetActive(false);
        _leftSideIconRedPoint.gameObject.SetActive(false);
        SetTransparency(ElementData.IsOdd);

        bool isOnline = false;

        switch (ElementType) {
            case Relation.Clan:
                // Any online state other than Offline counts as online, here and in the other two
                // cases.
                isOnline = ClanPlayerProfileWrapperData.Player.PlayerOnlineState !=
                           BattleMechs.Client.Api.V1.Players.PlayerOnlineState.Offline;
                _levelLabel.text = ClanPlayerProfileWrapperData.Player.Level.ToString();
                _nameLabel.text  = ClanPlayerProfileWrapperData.Player.Name;

                switch (ClanPlayerProfileWrapperData.Role) {
                    case ClanRole.Officer:
                        _officerIcon.gameObject.SetActive(true);
                        break;
                    case ClanRole.Owner:
                        _leaderIcon.gameObject.SetActive(true);
                        break; 
                    default:
                        _relationContainer.gameObject.SetActive(false);
                        _row.padding.left = 16;
                        break;
                }

                break;

            case Relation.Friends:
                _levelLabel.text = FriendData.Player.Level.ToString();
                isOnline = FriendData.Player.PlayerOnlineState !=
                           BattleMechs.Client.Api.V1.Players.PlayerOnlineState.Offline;
                if (FriendData.Clan != null) {
                    // A friend in a clan gets the clan abbreviation in brackets before the name:
                    // abbreviation XY and name Pilot give "[XY] Pilot".
                    _nameLabel.text = string.Format("[{0}]", FriendData.Clan.Details.Abbreviation) + " " + FriendData.Player.Name;
                }
                else {
                    _nameLabel.text  = FriendData.Player.Name;
                }

                // If the FacebookFriend bit is set, the Facebook icon shows; any friend without it
                // gets the GC icon.
                if ((FriendData.IdentityMask & BattleMechs.Client.Api.V1.Clans.IdentityMask.FacebookFriend) != 0) {
                    _facebookFriend.gameObject.SetActive(true);
                }
                else {
                    _GCFriend.gameObject.SetActive(true);
                }

                break;

            case Relation.LastMatch:
                _levelLabel.text = PlayerFromLastBattleData.Player.Level.ToString();
                _nameLabel.text = PlayerFromLastBattleData.Player.Name;
                isOnline = PlayerFromLastBattleData.Player.PlayerOnlineState !=
                           BattleMechs.Client.Api.V1.Players.PlayerOnlineState.Offline;
                // Shows the own-team icon for a last-battle teammate and the enemy icon otherwise.
                SetTeammate(PlayerFromLastBattleData.Teammate);
                if (PlayerFromLastBattleData.Clan != null) {
                    _nameLabel.text = string.Format("[{0}]", PlayerFromLastBattleData.Clan.Details.Abbreviation) + " " + PlayerFromLastBattleData.Player.Name;
                }
                else {
                    _nameLabel.text = PlayerFromLastBattleData.Player.Name;
                }
                break;
        }

        // With clans disabled, neither status dot is shown.
        if (!Player.clansDisabled) {
            if (isOnline) {
                _leftSideIconGreenPoint.gameObject.SetActive(true);
            }
            else {
                _leftSideIconRedPoint.gameObject.SetActive(true);
            }
        }
        // Sets State from the squad's current slot for this player, after all visuals have been
        // reset.
        CheckState();
    }

    private void CheckState() {
        var slot = PlayerContext.SquadManagerV2.Squad.GetSlot(PlayerId);

        // player not invited
        if (slot == null) {
            // Players not yet in the squad can be invited while it has fewer than 6 potential
            // players: a count of 5 gives Default and 6 gives Disabled.
            State = PlayerContext.SquadManagerV2.Squad.SquadPotentialPlayersCount < 6 ? SquadListElementState.Default : SquadListElementState.Disabled;
            return;
        }

        switch (slot.Type) {
            case SquadSlot.SlotType.PendingInvite:
                State = SquadListElementState.Waiting;
                break;

            // Rejected and expired invites return to Default, so the player can be invited again.
            case SquadSlot.SlotType.RejectedInvite:
                State = SquadListElementState.Default;
                break;

            case SquadSlot.SlotType.ExpiredInvite:
                State = SquadListElementState.Default;
                break;

            // Members, online or offline, are Ready, which hides both the add icon and the waiting
            // icon.
            case SquadSlot.SlotType.OfflineMember:
            case SquadSlot.SlotType.OnlineMember:
                State = SquadListElementState.Ready;
                break;

            default:
                State = SquadListElementState.Default;
                break;
        }
    }

    private void SetWaitingState() {
        State = SquadListElementState.Waiting;
    }

    private void SetTeammate(bool state) {
        if (state) {
            _yourTeamIcon.gameObject.SetActive(true);
        }
        else {
            _enemyTeamIcon.gameObject.SetActive(true);
        }
    }
}
