/*
 * Popup for handing duel team leadership to a teammate, optionally as part of leaving. Start lists
 * each teammate other than the local player whose slot is an online or offline member, with one
 * DuelChangeTeamLeaderElement per teammate. The rows write the chosen PlayerId into
 * _selectedPlayerId, and the first row selects itself. OnChangeClick sends
 * DuelManager.ChangeLeader behind a loading splash. Both outcomes hide the splash, release the
 * Holder, run the caller's success or failure callback, and close the popup. With nothing
 * selected, the button only closes the popup.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Api.V1.Clans;
using Game.Mail;
using Matchmaking2.DTO;

namespace GameUI
{
    public class DuelChangeTeamLeaderPopup : Window
    {
        [SerializeField]
        private ToggleGroup _group;
        [SerializeField]
        private Text _changeText;
        [SerializeField]
        private Text _changeAndLeaveDesc;
        [SerializeField]
        private RectTransform _content;

        /// <summary>
        /// When true, the button shows the leave text and the extra description is visible.
        /// </summary>
        private bool _isLeaving;
        private string _selectedPlayerId;
        private Holder _holder;

        private Action _onChangeSuccess;
        private Action<ResponseError> _onChangeFail;

        #region Locatization
        const string ChangeButtonTag = "duel/changeleader_dialog_transfer_button";
        const string ChangeAndLeaveButtonTag = "duel/dialogwindow_leave_button";
        #endregion

        public static DuelChangeTeamLeaderPopup Create(bool isLeaving, Action onChangeSuccess, Action<ResponseError> onChangeFail)
        {
            DuelChangeTeamLeaderPopup popup = UIUtils.InstantinateElement("UI/Popups/ChangeDuelTeamLeaderPopup").GetComponent<DuelChangeTeamLeaderPopup>();
            popup._isLeaving = isLeaving;
            popup._onChangeSuccess = onChangeSuccess;
            popup._onChangeFail = onChangeFail;
            return popup;
        }

        public override void Start()
        {
            base.Start();
            _changeText.text = _isLeaving ? Localization.GetText(ChangeAndLeaveButtonTag, true) : Localization.GetText(ChangeButtonTag, true);
            _changeAndLeaveDesc.gameObject.SetActive(_isLeaving);
            List<DuelSlot> slots = PlayerContext.DuelManager.Duel.MyTeam.Slots;
            // j counts only the listed rows. Index 0, which is preselected and lighter, therefore
            // goes to the first eligible teammate rather than to slot 0.
            for (int i = 0, j = 0; i < slots.Count; i++)
            {
                if (string.Equals(slots[i].PlayerId, Player.id))
                {
                    continue;
                }

                var slot = slots[i];

                // Slots in any other state are left out of the list.
                if (slot.State != DuelSlot.SlotState.OnlineMember && slot.State != DuelSlot.SlotState.OfflineMember)
                {
                    continue;
                }

                DuelChangeTeamLeaderElement elem = DuelChangeTeamLeaderElement.Create(_group);
                elem.SetDuelSlot(slot, j++, OnToggleChanged);
                elem.GetComponent<RectTransform>().SetParent(_content);
            }
        }

        public override void OnHide()
        {
            // Releasing on hide drops the request handle if the popup is hidden before a response
            // arrives.
            Holder.SafeRelease(ref _holder);
            base.OnHide();
        }

        public void OnChangeClick()
        {
            if(string.IsNullOrEmpty(_selectedPlayerId))
            {
                Close();
                return;
            }

            MenuContext.CoreGameUI.ShowLoadingSplash();
            _holder = PlayerContext.DuelManager.ChangeLeader(_selectedPlayerId, OnSuccess, OnFail);
        }

        private void OnSuccess()
        {
            MenuContext.CoreGameUI.HideLoadingSplash();
            Holder.SafeRelease(ref _holder);
            _onChangeSuccess.SafeInvoke();
            Close();
        }

        private void OnFail(int status, ResponseError code, ErrorMessage message)
        {
            MenuContext.CoreGameUI.HideLoadingSplash();
            Holder.SafeRelease(ref _holder);
			// The error code is handed to the caller; this popup shows no error text of its own.
			_onChangeFail.SafeInvoke(code);
            Close();
        }

        private void OnToggleChanged(string id)
        {
            _selectedPlayerId = id;
        }
    }
}
