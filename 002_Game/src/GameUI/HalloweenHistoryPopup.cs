/*
 * Shows a popup that lists reward items in a grid, built either from a reward history message or
 * from a plain reward list. Three static factories pick the localized title and text and hand them
 * to the private Create, which instantiates the prefab and stores the texts and data in fields.
 * OnShow later copies those fields into the UI and fills the grid. While the popup is shown, a
 * mail message from the Halloween object closes it. OnHide removes that handler, may mark the
 * festival-end compensation as read, and runs an optional hide action.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Team;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class HalloweenHistoryPopup : Window
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _desc;
        [SerializeField] private RectTransform _grid;
        [SerializeField] private HalloweenHistoryElement _historyItemPrefab;
        /// <summary>
        /// Raises the mail-received event that OnShow subscribes Close to and OnHide unsubscribes.
        /// </summary>
        [SerializeField] private HalloweenObject _halloweenBehaviour;

        private const string HalloweenHistoryHeadTag = "events/halloween/history_head";
        private const string HalloweenHistoryTextTag = "events/halloween/history_text";
        private const string HalloweenOpenAllHeadTag = "events/halloween/open_all_head";
        private const string HalloweenOpenAllTextTag = "events/halloween/open_all_text";
        private const string _compensationPopupHead = "events/halloween/compensation_head";
        private const string _compensationPopupText = "events/halloween/compensation_text";

        private string _titleText;
        private string _descriptionText;
        /// <summary>
        /// Set only by CreateCompensation; when true, OnHide tells the festival manager that the
        /// end compensation was read.
        /// </summary>
        private bool _needToReadInbox;
        /// <summary>
        /// Takes precedence in OnShow: if it is non-null, the grid comes from it and _rewards is
        /// not used.
        /// </summary>
        private PlayerRewardHistoryMessage _history;
        private Collection<RewardItemMessage> _rewards = new Collection<RewardItemMessage>();
        /// <summary>
        /// Runs in OnHide after the mail handler is removed and before the base hide; null means
        /// nothing extra runs.
        /// </summary>
        private Action _onHideAction;

        /// <summary>
        /// Only stores the texts and history; the visible elements are not filled until OnShow.
        /// </summary>
        private static HalloweenHistoryPopup Create(string title, string description, PlayerRewardHistoryMessage history)
        {
            HalloweenHistoryPopup window = UIUtils.InstantinateElement("UI/Popups/HalloweenHistoryPopup").GetComponent<HalloweenHistoryPopup>();

            window._titleText = title;
            window._descriptionText = description;
            window._history = history;

            return window;
        }
        
        public static HalloweenHistoryPopup CreateHistory(PlayerRewardHistoryMessage history)
        {
            // The body text is formatted with the total item count summed over every history
            // entry.
            return Create(Localization.GetText(HalloweenHistoryHeadTag), Localization.GetFormattedText(HalloweenHistoryTextTag, ItemsCount(history)), history);
        }
        
        public static HalloweenHistoryPopup CreateOpenAll(Collection<RewardItemMessage> rewards, Action onOkButtonAction)
        {
            var history = Create(Localization.GetFormattedText(HalloweenOpenAllHeadTag, true, rewards.Count), 
                Localization.GetText(HalloweenOpenAllTextTag), null);
            // The items go into the popup's own collection, which OnShow shows only when it has at
            // least one entry.
            if (rewards != null) history._rewards.AddRange(rewards);
            history._onHideAction = onOkButtonAction;
            return history;
        }

        public static HalloweenHistoryPopup CreateCompensation(PlayerRewardHistoryMessage history, bool needReadInbox = true)
        {
            var window = Create(Localization.GetFormattedText(_compensationPopupHead, ItemsCount(history)), Localization.GetText(_compensationPopupText), history);
            window._needToReadInbox = needReadInbox;
            // Hiding this popup runs LoadCompensasionReward, which reloads the garage and then the
            // equipment.
            window._onHideAction = LoadCompensasionReward;

            return window;
        }

        public override void OnShow()
        {
            // Clears any loading splash still up from the caller before the popup appears.
            CoreGameUI.HideLoadingSplash();

            base.OnShow();

            _halloweenBehaviour._onMailMessageReceived += Close;

            _title.text = _titleText;
            _desc.text = _descriptionText;

            if(_history != null)
            {
                // Every entry's items go into the same grid in order; for example, entries with 2
                // and 3 items give 5 cells.
                foreach (var rewardEntry in _history.history)
                    FillGrid(rewardEntry.items);
            }
            else if(_rewards.Count > 0)
            {
                FillGrid(_rewards);
            }
        }

        public override void OnHide()
        {
            if (_needToReadInbox) Game.Core.MenuContext.FestivalManager.ReadFestivalEndCompensasion();

            _halloweenBehaviour._onMailMessageReceived -= Close;

            if (_onHideAction != null) _onHideAction();

            base.OnHide();
        }

        private void FillGrid(Collection<RewardItemMessage> items)
        {
            foreach (var item in items)
            {
                // One prefab clone per item; a null clone is skipped.
                var historyItem = Instantiate(_historyItemPrefab);
                if (historyItem == null) continue;

                var historyItemTransform = historyItem.GetComponent<RectTransform>();
                // Passing false keeps the prefab's local position and scale relative to the grid,
                // not its world placement.
                historyItemTransform.SetParent(_grid, false);

                var historyItemBehaviour = historyItem.GetComponent<HalloweenHistoryElement>();

                if (historyItemBehaviour != null)
                {
                    historyItemBehaviour.Setup(item);
                }
                else
                {
                    // A clone without a HalloweenHistoryElement is destroyed rather than left
                    // blank in the grid.
                    Destroy(historyItem.gameObject);
                }
            }
        }

        /// <summary>
        /// Sums item counts over all entries; for example, entries with 1, 4 and 0 items give 5,
        /// and an empty history gives 0.
        /// </summary>
        private static int ItemsCount(PlayerRewardHistoryMessage history)
        {
            int echoFragments = 0;
            foreach (var reward in history.history)
            {
                foreach (var item in reward.items)
                {
                    echoFragments++;
                }
            }

            return echoFragments;
        }

        /// <summary>
        /// Loads the equipment only after the garage load succeeds. Every path hides the splash,
        /// and either failure shows a no-connection error whose action reloads the player.
        /// </summary>
        private static void LoadCompensasionReward()
        {
            CoreGameUI.ShowLoadingSplash(true);
            
            Player.garage.Load(() =>
            {
                Player.equipment.LoadEquipment(
                    () =>
                    {
                        CoreGameUI.HideLoadingSplash();
                    },
                    info =>
                    {
                        CoreGameUI.HideLoadingSplash();
                        ErrorPopup.CreateNoConnection(Player.Reload);
                    }
                );
            },
            info =>
            {
                CoreGameUI.HideLoadingSplash();
                ErrorPopup.CreateNoConnection(Player.Reload);
            }
            );
        }
    }
}
