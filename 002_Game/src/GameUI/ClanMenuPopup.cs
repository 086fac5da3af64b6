/*
 * Shows the player's own clan: a clan list element, its slogan and its owner, plus a single action
 * button. Start subscribes to clan updates, builds the element, fills the texts, and adds a
 * disband button for the owner or a leave button for anyone else; OnHide drops the subscription.
 * Both actions ask for confirmation first. They then call the clan controller and close the window
 * at once, and a later error callback opens an error popup.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;

using Game.Core;
using Game.Localization;

using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class ClanMenuPopup : Window
    {
        public BaseButtonsForPopup buttons;

        [SerializeField] private Text _motoText;

        [SerializeField] private Text _clanLeaderLabel;
        [SerializeField] private Text _clanLeaderInfo;

        [SerializeField] private Transform _verticalContainer;

        private ClanListElementSingle _clanInfo;

        private ClanInviteRequestUnified _requestInvite;

        private const string ClanListElementSinglePrefab = "UI/ListElements/ClanListElementSingle";

        private const string _surelyLeaveClanTag = "clan/confirm_leave_clan";
        private const string _surelyDisbandClanTag = "clan/confirm_disband_clan";
        private const string _emptySloganTag = "clan/clan_motto_empty_field";
        private const string _clanLeaderTag = "clan/clan_leader_field";

        private const string _disbandTag = "clan/button_disband_clan";
        private const string _leaveTag = "clan/button_leave_clan";

        /// <summary>
        /// Instantiates the popup prefab and returns its ClanMenuPopup component; the fields are
        /// filled later, in Start.
        /// </summary>
        public static ClanMenuPopup Create()
        {
            ClanMenuPopup clanCreationPopup = UIUtils.InstantinateElement("UI/Popups/ClanMenuPopup").GetComponent<ClanMenuPopup>();
            return clanCreationPopup;
        }

        #region Window

        public override void Start()
        {
            base.Start();
            // Subscribed here and removed in OnHide, so clan updates reach the window only while
            // it is shown.
            MenuContext.ClanController.OnMyClanUpdated += OnMyClanUpdated;
            // SetupFields must run first, because FillFields writes into the element it creates.
            SetupFields();
            FillFields();

            ButtonForPopupParameters button = new ButtonForPopupParameters();

            button.Decision = ButtonDecisionColor.Minor;
            // The role is read once here, so the button stays the same if the role changes while
            // the window is open.
            if (MenuContext.ClanController.MyClanInstance.MyRole == ClanRole.Owner)
            {
                button.Text = Localization.GetText(_disbandTag);
                button.OnClick = OnRemoveClanClick;
            }
            else
            {
                button.Text = Localization.GetText(_leaveTag);
                button.OnClick = OnLeaveClanClick;
            }
            buttons.AddButton(button);
        }

        public override void OnHide()
        {
            base.OnHide();
            MenuContext.ClanController.OnMyClanUpdated -= OnMyClanUpdated;
        }

        void OnMyClanUpdated(bool isCLanMember, bool redrawScreen)
        {
            // True refreshes the texts from the current clan; false means the player is no longer
            // in a clan, so the window closes.
            if (isCLanMember)
            {
                FillFields();
            }
            else
            {
                Close();
            }
        }

        #endregion

        private void SetupFields()
        {
            _clanInfo = UIUtils.InstantinateElement(ClanListElementSinglePrefab).GetComponent<ClanListElementSingle>();
            _clanInfo.transform.SetParent(_verticalContainer.transform, false);
            // Moved to first place so the clan summary sits above the container's other children.
            _clanInfo.transform.SetAsFirstSibling();
        }

        private void FillFields()
        {
            ClanProfileWrapper clan = new ClanProfileWrapper(MenuContext.ClanController.MyClanInstance);
            _clanInfo.Set(clan, ClanListElementType.ClanSingleForClan, null);

            // A null or empty slogan shows the localized placeholder instead.
            _motoText.text = string.IsNullOrEmpty(clan.Slogan) ? Localization.GetText(_emptySloganTag) : clan.Slogan;

            // Example: abbreviation ABC and owner name N give "[ABC] N".
            _clanLeaderInfo.text = string.Format("[{0}] {1}", clan.Abbreviation, clan.Owner.Name);
            _clanLeaderLabel.text = Localization.GetText(_clanLeaderTag, false);
        }

        private void OnLeaveClanClick()
        {
            // No title is shown; leaving only happens once OnLeaveConfirmed runs.
            UniversalPopup.CreateConfirmation(string.Empty, Localization.GetText(_surelyLeaveClanTag, false), OnLeaveConfirmed);
        }

        private void OnLeaveConfirmed()
        {
            // The request is sent and the window closes without waiting for a reply; the callback
            // given here is the error handler.
            MenuContext.ClanController.LeaveClan(LeaveClanErrorCallback);
            Close();
            base.OnOKButtonClick();
        }

        private void LeaveClanErrorCallback(int status, ResponseError code, ErrorMessage message)
        {
            // Every leave failure is shown as the same cannot-leave error, with the response code
            // passed along as text.
            ClanErrorPopup.Create(ClanErrorPopup.ClansErrors.error_cant_leave, code.ToString());
        }

        private void OnRemoveClanClick()
        {
            // Custom dialog with a cancel button and a disband button; only the disband button
            // leads to OnRemoveClanConfirmed.
            UniversalPopup.Create(
                new UniversalPopupParameters()
                {
                    HideButton = true,
                    MainText = Localization.GetText(_surelyDisbandClanTag, false),
                    DialogType = UniversalPopupParameters.PopupType.Dialog,
                    Buttons = new ButtonForPopupParameters[]
                        {
                            UniversalPopup.DefaultCancelButton,
                            new ButtonForPopupParameters()
                            {
                                Text = Localization.GetText(_disbandTag),
                                Decision = ButtonDecisionColor.Good,
                                OnClick = OnRemoveClanConfirmed,
                            },
                        },
                }
                );
        }
        private void OnRemoveClanConfirmed()
        {
            // As with leaving, the window closes right after the request, and a failure comes back
            // through OnRemoveClanFailed.
            MenuContext.ClanController.RemoveClan(OnRemoveClanFailed);
            Close();
        }

        private void OnRemoveClanFailed(int status, ResponseError code, ErrorMessage message)
        {
            // A failure to disband is reported as an unknown clan error that carries the response
            // code.
            ClanErrorPopup.Create(ClanErrorPopup.ClansErrors.error_unknown, code.ToString());
        }
    }
}
