/*
 * Lets the squad leader pick another member and hand leadership to them, optionally as the step
 * before leaving the squad. Create spawns the prefab and stores the mode flag and success
 * callback, and Start reads them to set the texts and buttons and to build one toggle entry per
 * eligible member. The confirm button sends a ChangeLeader request for the selected entry. Success
 * runs the callback and closes the popup. A not-a-member error shows an error popup, and
 * dismissing it rebuilds the list from current squad data.
 */
namespace GameUI
{
    using System;
    using System.Collections.Generic;
    using BattleMechs.Client.Message;
    using Game.Core;
    using Scripts.Utils;
    using UnityEngine;
    using UnityEngine.UI;
    using Game.Localization;

    public class ChangeSquadLeadershipPopup : Window
    {
        [SerializeField]
        private RectTransform _toggleGroup;
        [SerializeField]
        private Text _captionText;
        [SerializeField]
        private Text _mainText;
        [SerializeField]
        private HorizontalButtonsForPopup _buttons;
        [SerializeField]
        private GameObject _slotPrefab;

        private Holder _holder;
        private List<ChangeSquadLeadershipListElement> _slotListElements;

        private Action _onLeadershipChanged;
        private bool _leavingSquad;

        private const string _popupPrefabPath = "UI/Popups/ChangeSquadLeadershipPopup";
        private const string _changeLeadershipTag = "squad/squadwindow_button_changeleader";
        private const string _leaveSquadTag = "squad/squadwindow_button_leave";
        private const string _mainTextTag = "squad/changeleader_dialog_description";
        private const string _captionTextTag = "squad/changeleader_dialog_title";

        /// <summary>
        /// Fields are assigned right after instantiation, before Unity calls Start, so Start
        /// already sees the leaving flag and the callback.
        /// </summary>
        public static ChangeSquadLeadershipPopup Create(bool leavingSquad, Action onLeadershipChanged)
        {
            ChangeSquadLeadershipPopup popup = UIUtils.InstantinateElement(_popupPrefabPath).GetComponent<ChangeSquadLeadershipPopup>();
            popup._leavingSquad = leavingSquad;
            popup._onLeadershipChanged = onLeadershipChanged;
            return popup;
        }

        public override void Start()
        {
            base.Start();

            _captionText.text = Localization.GetText(_captionTextTag, false);
            // The description text is only shown in leaving mode; otherwise the main text is
            // cleared.
            _mainText.text = _leavingSquad ? Localization.GetText(_mainTextTag, false) : string.Empty;
            _buttons.AddButton(new ButtonForPopupParameters
            {
                Text = Localization.GetText("Cancel", true),
                OnClick = Close,
                Sound = UISounds.Close,
            });

            // The confirm label depends on the mode, but both modes run the same ChangeLeadership
            // request.
            _buttons.AddButton(new ButtonForPopupParameters
            {
                Text = Localization.GetText(_leavingSquad ? _leaveSquadTag : _changeLeadershipTag, true),
                OnClick = ChangeLeadership,
            });

            _buttons.SetButtonsBySides();

            InstantiateSlotElements();
        }

        public override void OnHide()
        {
            // The request handle kept from ChangeLeader is passed to Holder.SafeRelease when the
            // window hides.
            Holder.SafeRelease(ref _holder);
            base.OnHide();
        }

        private void InstantiateSlotElements()
        {
            // Without a squad manager or an active squad there is nothing to list, so the popup
            // closes instead.
            if (PlayerContext.SquadManager == null || !SquadManager.HasActiveSquad)
            {
                Close();
                return;
            }

            var slots = PlayerContext.SquadManager.Squad.SquadSlots;
            _slotListElements = new List<ChangeSquadLeadershipListElement>();
            int currentSlot = 0;
            for (int i = 0; i < slots.Count; i++)
            {
                // The current leader is left out, as is any slot whose type is neither offline nor
                // online member. currentSlot counts only the added entries, so slots [leader,
                // online, other, offline] get indexes 0 and 1.
                if (slots[i].IsLeader || (slots[i].Type != SquadSlot.SlotType.OfflineMember && slots[i].Type != SquadSlot.SlotType.OnlineMember))
                {
                    continue;
                }

                GameObject entryObject = Instantiate(_slotPrefab);
                entryObject.transform.SetParent(_toggleGroup, false);
                ChangeSquadLeadershipListElement element = entryObject.GetComponent<ChangeSquadLeadershipListElement>();
                element.SetUpSlot(slots[i], currentSlot++);
                _slotListElements.Add(element);
            }
        }

        private string GetSelectedId()
        {
            // Takes the first entry whose SelectionState is true and returns that player's Id.
            return _slotListElements.Find(x => x.SelectionState).SquadSlot.PlayerProfile.Player.Id;
        }

        private void ChangeLeadership()
        {
            // The returned holder is kept so OnHide can release it.
            _holder = PlayerContext.SquadManager.Squad.ChangeLeader(GetSelectedId(), OnSuccess, OnFail);
        }

        private void OnSuccess()
        {
            _onLeadershipChanged.SafeInvoke();
            Close();
        }

        private void OnFail(int code, ResponseError error, ErrorMessage message)
        {
            // Only PLAYER_IS_NOT_SQUAD_MEMBER produces a popup here, and closing that popup calls
            // ReinitElements.
            if (error == ResponseError.PLAYER_IS_NOT_SQUAD_MEMBER)
            {
                ErrorPopup.Create(Localization.GetText("squad/player_is_not_squad_member", false), ReinitElements, string.Empty);
            }
        }

        private void ReinitElements()
        {
            // Closes when the squad is gone or SquadActivePlayersCount is below 2. Otherwise the
            // old entries are destroyed and the list is rebuilt.
            if (PlayerContext.SquadManager == null || !SquadManager.HasActiveSquad || PlayerContext.SquadManager.Squad.SquadActivePlayersCount < 2)
            {
                Close();
                return;
            }

            foreach (var element in _slotListElements)
            {
                // Unity's null check also skips entries whose objects were already destroyed.
                if (element == null)
                {
                    continue;
                }

                Destroy(element.gameObject);
            }

            InstantiateSlotElements();
        }
    }
}
