/*
 * Popup that turns a typed player tag into a player id for a duel invite. OnInviteClick rejects
 * the local player's own battle tag. Otherwise it locks the controls behind a waiting animation
 * and runs a player search for the tag. The first result's id goes to the caller's callback and
 * the popup closes. A failed search shows a not-found error and unlocks the controls. The search
 * Holder is released on either outcome and on destroy, where the callback is also dropped.
 */
using System;
using BattleMechs.Client;
using Game.Core;
using Game.Localization;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class DuelInviteByIdPopup : Window
    {
        [SerializeField]
        private InputField _input;
        [SerializeField]
        private Button _inviteButton;
        [SerializeField]
        private Text _inviteText;
        [SerializeField]
        private GameObject _inviteAnimation;
        [SerializeField]
        private Text _errorText;

        private Holder _resolvingHolder;
        private Action<string> _onIdSelect;

        #region Localization
        const string ErrorNotFoundKey = "duel/invitebyid_dialog_fail";
        const string ErrorSelInviteKey = "duel/invitebyid_dialog_selfy";
        #endregion

        public static DuelInviteByIdPopup Create(Action<string> onIdSelect)
        {
            DuelInviteByIdPopup popup = UIUtils.InstantinateElement("UI/Popups/DuelIDInvitePopup").GetComponent<DuelInviteByIdPopup>();
            popup._onIdSelect = onIdSelect;
            return popup;
        }

        public override void OnDestroy()
        {
            _onIdSelect = null;
            Holder.SafeRelease(ref _resolvingHolder);
            base.OnDestroy();
        }

        public void OnInputValueChanged()
        {
            // The invite button is enabled only while the text is non-empty.
            _inviteButton.interactable = !string.IsNullOrEmpty(_input.text);
        }

        public void OnInviteClick()
        {
            string playerTag = _input.text;

            // This is an exact, case-sensitive match against the local player's battle tag.
            if (string.Equals(Player.battleTag, playerTag))
            {
                _errorText.text = Localization.GetText(ErrorSelInviteKey, false);
                _errorText.gameObject.SetActive(true);
                return;
            }

            _errorText.gameObject.SetActive(false);
            ChangeWaitingState(true);

            _resolvingHolder = RestApiClient.ClanResource.SearchPlayers(0, 1, playerTag, OnFindSuccess, OnFindFail);
        }

        private void OnFindSuccess(BattleMechs.Client.Api.V1.Clans.GetPlayersResponse response)
        {
            Holder.SafeRelease(ref _resolvingHolder);
            ChangeWaitingState(false);

            // An empty result leaves the popup open with the controls unlocked, but shows no error
            // text.
            if (response.Players == null || response.Players.Count <= 0)
                return;

            // Only the first match is used, even if the search returns more.
            ClanPlayerProfileWrapper profile = new ClanPlayerProfileWrapper(response.Players[0]);

            _onIdSelect.SafeInvoke(profile.Player.Id);
            Close();
        }

        private void OnFindFail(int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)
        {
            Holder.SafeRelease(ref _resolvingHolder);

            ChangeWaitingState(false);

            _errorText.text = Localization.GetText(ErrorNotFoundKey, false);
            _errorText.gameObject.SetActive(true);
        }

        /// <summary>
        /// While waiting, the animation is shown and the button, its label and the input are
        /// disabled; passing false reverses all four.
        /// </summary>
        private void ChangeWaitingState(bool isWaiting)
        {
            _inviteAnimation.SetActive(isWaiting);
            _inviteButton.interactable = !isWaiting;
            _inviteText.gameObject.SetActive(!isWaiting);
            _input.interactable = !isWaiting;
        }
    }
}
