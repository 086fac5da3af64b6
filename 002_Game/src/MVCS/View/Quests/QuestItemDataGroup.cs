/*
 * Builds the quests screen views: a list of quest rows, a clan league upgrade row with rewards,
 * the tab strip, and the status panel above the list. QuestItemDataGroup rebuilds every row on
 * each SetData call. It picks each row's prefab by tutorial state first and then by the quest's
 * labels. The list-only SetData hides the clan row, and the three-argument overload then applies
 * its state from the rewards. Clicks leave these views only as signals, and the clan status panel
 * runs a one-second coroutine countdown to the next clan update.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI;
using GameUI.UI_3._0.CommonLinks;
using Game.Core;
using Game.Localization;
using JetBrains.Annotations;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Components.Links.DataGroup;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Quests {
    public class QuestItemDataGroup : DataGroupBase<QuestInfo, BaseQuestListElement> {
        /// <summary>
        /// Filled from the static prefab map below, so ResolveQuestType can only return keys that
        /// CreateNewItem can look up.
        /// </summary>
        private readonly List<string> _questTypes = new List<string>(ItemPrefabs.Keys); 
        /// <summary>
        /// Row placed after the quests that lists clan upgrade rewards and switches its buttons and
        /// hint text by clan membership.
        /// </summary>
        public class QuestUpgradeClanItem : TextLinks, IItemRenderer<List<ContentItemInfo>> {
            public Button FindClanButton {
                get { return GetComponent<Button>("#find-clan-button"); }
            }

            public Button DetailsButton {
                get { return GetComponent<Button>("#details-button"); }
            }

            public ClanRewardsDataGroup Rewards {
                get { return RequireLinks<ClanRewardsDataGroup>("#clan-rewards"); }
            }

            public void SetData(List<ContentItemInfo> data) {
                Rewards.SetData(data);
            }

            /// <summary>
            /// Exactly one of the two buttons is active: members get the details button and the
            /// upgrade hint, and non-members get the find-clan button and the no-clan text.
            /// </summary>
            public void UpdateClanMembership(bool isClanMember) {
                DetailsButton.TrySetActive(isClanMember);
                FindClanButton.TrySetActive(!isClanMember);

                var localizationKey = isClanMember ? "clan_quests_hint_upgrade_league" : "quests/clan/no_clan_desc";
                Label.TrySetText(Localization.GetText(localizationKey, false));
            }
        }

        public QuestUpgradeClanItem UpgradeClanItem {
            get { return RequireLinks<QuestUpgradeClanItem>("#clan-league-upgrade-info"); }
        }

        protected override void InitializeItemViewBase() {
        }

        /// <summary>
        /// Order matters: the list overload hides the clan row at its end, so the clan state has to
        /// be applied afterwards.
        /// </summary>
        public void SetData(List<QuestInfo> modelSelectedTabQuests,
            List<ContentItemInfo> clanUpgradeRewards, bool isClanMember) {
            SetData(modelSelectedTabQuests);
            UpdateClanRewards(clanUpgradeRewards, isClanMember);
        }

        /// <summary>
        /// Rebuilds every row instead of reusing renderers, since each quest's prefab is resolved
        /// anew. Unity defers Destroy to the end of the frame, while Items is cleared at once so
        /// the new rows start from index 0.
        /// </summary>
        public override void SetData(IList<QuestInfo> data) {
            _data.Clear();
            _data.AddRange(data);
            Items.ForEach(x => UnityEngine.Object.Destroy(x.gameObject));
            Items.Clear();
            // Rows are named by position, so the third quest becomes item2.
            for (int i = 0; i < data.Count; i++) {
                var itemType = ResolveQuestType(data[i]);
                var itemRenderer = CreateNewItem(i, itemType);
                itemRenderer.SetData(data[i]);
                itemRenderer.SetVisible(true);
            }

            UpgradeClanItem.SetVisible(false);
        }

        private void UpdateClanRewards(List<ContentItemInfo> rewards, bool isClanMember) {
            // An empty list is folded into null, so it is passed on the same way as no rewards at
            // all.
            rewards = rewards.IsNullOrEmpty() ? null : rewards;
            UpgradeClanItem.ActivateState(rewards);
            // Runs after SetData has created the new quest rows and moves this row to the end of
            // its parent's children, keeping it after any siblings added there.
            UpgradeClanItem.Root.SetAsLastSibling();
            UpgradeClanItem.UpdateClanMembership(isClanMember);
        }
        /// <summary>
        /// Tutorial state wins over labels. Otherwise the first prefab key found in the quest's
        /// labels is used, and a quest with no matching label falls back to DEFAULT; for example, a
        /// PAYMENT_QUEST label selects the payment row prefab.
        /// </summary>
        private string ResolveQuestType(QuestInfo info) {
            if (MenuContext.QuestsManager.hasTutorial(info)) {
                return "TUTORIAL";
            }

            return _questTypes.Find(x => info.labels.IndexOf(x) != -1) ?? "DEFAULT";
        }

        /// <summary>
        /// Parents the new instance under ContentRoot without keeping its world position, runs
        /// every registered setup callback on its renderer, and adds the renderer to Items.
        /// </summary>
        private BaseQuestListElement CreateNewItem(int itemIndex, string itemType) {
            var item1 = UIUtils.InstantinateElement(ItemPrefabs[itemType]);
            item1.transform.SetParent(ContentRoot.transform, false);
            item1.name = "item" + itemIndex;
            var itemRenderer = item1.GetComponent<BaseQuestListElement>();
            _setupers.Foreach(setup => setup(itemRenderer));
            Items.Add(itemRenderer);
            return itemRenderer;
        }

        /// <summary>
        /// Maps each row type to the Resources path of its prefab. DEFAULT has to stay present,
        /// because ResolveQuestType returns it for quests without a matching label.
        /// </summary>
        private static readonly Dictionary<string, string> ItemPrefabs =
            new Dictionary<string, string> {
                {"TUTORIAL", "UI/ListElements/TutorialQuestListElement"},
                {"LINK_FB", "UI/ListElements/FacebookQuestListElement"},
                {"BIRTHDAY_QUEST", "UI/ListElements/FestivalQuestListElement"},
                {"PAYMENT_QUEST", "UI/ListElements/PaymentQuestListElement"},
                {"YOUTUBE_QUEST", "UI/ListElements/YouTubeQuestListElement"},
                {"DEFAULT", "UI/ListElements/CommonQuestListElement"},
                {"WORKSHOP", "UI/ListElements/WorkshopQuestListElement"}
            };
    }

    public class ClanRewardsDataGroup : DataGroup<ContentItemInfo, ClanRewardItem> {
    }

    /// <summary>
    /// Reward cell that re-exposes its info button as the OnInfo signal; the button subscription is
    /// tied to this node's disposal.
    /// </summary>
    public class ClanRewardItem : LinkNode, IItemRenderer<ContentItemInfo>, IDisposable {
        public readonly Signal OnInfo = new Signal();

        protected override void OnInitialize() {
            base.OnInitialize();
            Content.InfoButton.onClick.MapListener(OnInfo.Dispatch).DisposeWith(this);
        }

        public ContentItemInfoRenderer Content {
            get { return RequireLinks<ContentItemInfoRenderer>("#content"); }
        }

        public void SetData(ContentItemInfo data) {
            Content.ActivateState(data);
        }

        public void Dispose() {
            this.DisposeBy();
        }
    }

    public class QuestsTabGroup : DataGroup<QuestTabInfo, QuestsTabGroup.TabRenderer> {
        /// <summary>
        /// One tab button that reports clicks through OnSelected with the tab id.
        /// </summary>
        public class TabRenderer : TextLinks, IItemRenderer<QuestTabInfo>, IDisposable {
            private QuestTabInfo _data;

            private TextLinks Badge {
                get { return RequireLinks<TextLinks>("#modified-widget"); }
            }
            private GameObject NoClanWidget {
                get { return GetGameObject("#no-clan-widget"); }
            }
            private GameObject Selected {
                get { return GetGameObject("#enabled"); }
            }
            private Button Button {
                get { return GetComponent<Button>(string.Empty); }
            }

            public readonly Signal<string> OnSelected = new Signal<string>();

            protected override void OnInitialize() {
                base.OnInitialize();
                Button.onClick.MapListener(SelectTabHandler).DisposeWith(this);
            }

            /// <summary>
            /// Reads _data, so SetData must run before the first click. Clicking the tab that is
            /// already selected does nothing.
            /// </summary>
            private void SelectTabHandler() {
                if (_data.IsSelected == false) {
                    OnSelected.Dispatch(_data.TabId);
                }
            }

            public void SetData(QuestTabInfo data) {
                _data = data;
                // The count badge shows only on unselected tabs: an unselected tab with
                // ModifiedCount 3 shows 3, while a selected tab shows no badge whatever its count.
                Badge.TrySetVisible(!data.IsSelected && data.ModifiedCount > 0);
                Badge.Value.TrySetText(data.ModifiedCount.ToString());
                Label.TrySetText(Localization.GetText(data.LocalizationKey, true));
                Selected.TrySetActive(data.IsSelected);
                // The no-clan hint appears only on the CLAN tab, only for non-members, and only
                // while that tab is not selected.
                var noClanActive = data.TabId == "CLAN" && !data.IsClanMember && !data.IsSelected;
                NoClanWidget.TrySetActive(noClanActive);
            }

            public void Dispose() {
                this.DisposeBy();
            }
        }
    }

    public class QuestsUpperInfoPanel : LinkNode, IItemRenderer<QuestStatusInfo> {
        private QuestCountStatus DailyLimitPanel {
            get { return RequireLinks<QuestCountStatus>("#daily-limit"); }
        }

        public ClanStatus ClanStatusPanel {
            get { return RequireLinks<ClanStatus>("#clan-panel"); }
        }

        [UsedImplicitly]
        public class ClanStatus : LinkNode, IItemRenderer<QuestStatusInfo>, IDisposable {
            private GameObject ClanAvailable {
                get { return GetGameObject("#clan-available"); }
            }

            private QuestCountStatus LimitNormal {
                get { return RequireLinks<QuestCountStatus>("#clan-available#quest-limit-normal"); }
            }

            private QuestCountStatus LimitReached {
                get { return RequireLinks<QuestCountStatus>("#clan-available#quest-limit-reached"); }
            }

            private TextLinks UpdateTimer {
                get { return RequireLinks<TextLinks>("#clan-available#quest-update-timer"); }
            }

            public ButtonLinks NoClan {
                get { return RequireLinks<ButtonLinks>("#no-clan"); }
            }

            /// <summary>
            /// Sets the timer text once right away and then every second, stopping once the server
            /// time reaches _nextUpdateTime.
            /// </summary>
            private System.Collections.IEnumerator Countdown() {
                while(UpdateTimerValue()) {
                    yield return new WaitForSeconds(1);
                }
            }

            /// <summary>
            /// Returns whether any time remains before the next clan update. The text is written
            /// only in that case, so at zero the last shown value stays.
            /// </summary>
            private bool UpdateTimerValue() {
                var timeLasts = ServerTimeUtils.GetDeltaTimeInSec(_nextUpdateTime);
                bool canUpdate = timeLasts > 0;
                canUpdate.May(() => UpdateTimer.Value.TrySetText(UIUtils.GetFullStringForSeconds(timeLasts)));
                return canUpdate;
            }

            /// <summary>
            /// Server timestamp of the next clan quest update; SetData sets it and the countdown
            /// reads it on every tick.
            /// </summary>
            private long _nextUpdateTime;

            public void SetData(QuestStatusInfo data) {
                _nextUpdateTime = data.ClanNextUpdateDate;
                var isClanMember = data.IsClanMember;
                ClanAvailable.TrySetActive(isClanMember);
                NoClan.TrySetVisible(!isClanMember);
                UpdateTimer.TrySetVisible(isClanMember);
                // Limits are refreshed only for members, so for non-members the limit panels keep
                // their previous state.
                isClanMember.May(() => {
                    UpdateLimits(data);
                });
                // Disposing the running countdown before starting a new one leaves a single
                // coroutine after repeated SetData calls, and the new one is also tied to this
                // node. The countdown restarts regardless of membership; only the timer's
                // visibility depends on it.
                _timerResource.May(x => { x.Dispose(); });
                _timerResource = ApplicationContext.CoroutineRunner.Start(Countdown()).AsDisposable().DisposeWith(this);
            }

            private void UpdateLimits(QuestStatusInfo data) {
                // The limit counts as reached only when the league is enabled and the received
                // quests meet or exceed the limit, for example 5 or 6 received with a limit of 5.
                // The two panels are always set to opposite states.
                var limitReached = data.QuestLimit <= data.ReceivedQuests && data.IsClanLeagueEnabled;
                LimitReached.ActivateState(limitReached, data);
                LimitNormal.ActivateState(!limitReached, data);
            }

            private IDisposable _timerResource;

            public void Dispose() {
                this.DisposeBy();
            }
        }

        public void SetData(QuestStatusInfo data) {
            // The daily panel needs the DAILY tab and at least one received quest, and the clan
            // panel needs the CLAN tab; on any other tab both are deactivated.
            DailyLimitPanel.ActivateState(data.SelectedTab == "DAILY" && data.ReceivedQuests > 0, data);
            ClanStatusPanel.ActivateState(data.SelectedTab == "CLAN", data);
        }
    }

    [UsedImplicitly]
    public class QuestCountStatus : LinkNode, IItemRenderer<QuestLimitInfo> {
        private TextLinks NumQuests {
            get { return RequireLinks<TextLinks>("#num-quests"); }
        }

        private TextLinks LimitQuests {
            get { return RequireLinks<TextLinks>("#limit-quests"); }
        }

        private GameObject WarningIcon {
            get { return GetGameObject("#warning-icon"); }
        }

        private Image NumPoints {
            get { return RequireComponent<Image>("#num-quests#points"); }
        }

        private GameObject LimitPoints {
            get { return GetGameObject("#limit-quests#value#points"); }
        }

        public void SetData(QuestLimitInfo data) {
            NumQuests.Value.text = data.ReceivedQuests.ToString();
            LimitQuests.Value.text = data.QuestLimit.ToString();
            // The limit counts as reached only on an exact match with the league enabled, for
            // example 3 of 3. With QuestLimit 0 the dot markers are hidden and the count stays
            // white, while the warning icon still follows isLimitReached alone.
            var isLimitReached = data.ReceivedQuests == data.QuestLimit && data.IsClanLeagueEnabled;
            var hasLimit = data.QuestLimit != 0;
            NumQuests.Value.color = isLimitReached && hasLimit ? Color.red : Color.white;
            NumPoints.TryEnable(hasLimit);
            LimitPoints.TrySetActive(hasLimit);
            WarningIcon.TrySetActive(isLimitReached);
        }
    }
}
