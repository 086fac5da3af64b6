/*
 * Quest list panel. Show subscribes to four mail message types and builds the list, and
 * OnHideActions undoes this: it unsubscribes, releases the pending request, destroys the rows and
 * marks the quests as viewed. UpdateList clears the content, requests the quests from
 * QuestsManager and instantiates one prefab per quest based on its kind. UpdateInfo requests the
 * same list but only recounts it, leaving the rows as they are. Both paths end in UpdateView,
 * which refreshes the capacity and skip counters. Request failures go to ErrorReceived, which
 * shows a maintenance popup or a generic no-connection popup.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Message;
using System.Collections.Generic;
using Game.Core;
using System;
using Game.Mail;

namespace GameUI
{
    public class QuestListPart : BaseUIScreenPart,
        Game.Mail.IMailSubscriber<Game.Mail.FacebookLinkChangedMailMessage>,
        Game.Mail.IMailSubscriber<global::QuestSkippedMailMessage>,
        Game.Mail.IMailSubscriber<global::QuestFinishedMailMessage>,
        Game.Mail.IMailSubscriber<global::QuestErrorReceivedMailMessage>
    {
        [SerializeField]
        private Text _skipText;
        [SerializeField]
        private Text _questCapText;
        [SerializeField]
        private GameObject _questCapInfoIcon;
        [SerializeField]
        private Button _questCapInfoButton;
        [SerializeField]
        private RectTransform _content;
        [SerializeField]
        private GameObject _emptyListText;

        /// <summary>
        /// Handle for the in-flight list request. It is released on hide and before UpdateList
        /// issues a new request.
        /// </summary>
        private Holder _getQuestListHolder = null;

        /// <summary>
        /// Localization keys; the counter keys are used as format strings by UpdateView.
        /// </summary>
        private const string SkipCounterTag = "QuestSkipCounterTag";
        private const string SkipNotificationTitle = "QuestSkipNotificationTitle";
        private const string SkipNotificationDesc = "QuestSkipNotificationDesc";

        private const string QuestCapTag = "QuestCapacityTag";
        private const string QuestCapNotitficationTitle = "QuestCapacityNotitficationTitle";
        private const string QuestCapNotitficationDesc = "QuestCapacityNotitficationDesc";

        private const string QuestsOnMaintenance = "QuestsOnMaintenance";

        public override void Show(Action onFinallyShowed)
        {
            base.Show(onFinallyShowed);
            // These four subscriptions match the four unsubscriptions in OnHideActions one for
            // one.
            Game.Mail.MailMessenger.Subscribe<FacebookLinkChangedMailMessage>(this);
            Game.Mail.MailMessenger.Subscribe<QuestSkippedMailMessage>(this);
            Game.Mail.MailMessenger.Subscribe<QuestFinishedMailMessage>(this);
            Game.Mail.MailMessenger.Subscribe<QuestErrorReceivedMailMessage>(this);

            UpdateList();
        }

        protected override void OnHideActions()
        {
            Game.Mail.MailMessenger.Unsubscribe<FacebookLinkChangedMailMessage>(this);
            Game.Mail.MailMessenger.Unsubscribe<QuestSkippedMailMessage>(this);
            Game.Mail.MailMessenger.Unsubscribe<QuestFinishedMailMessage>(this);
            Game.Mail.MailMessenger.Unsubscribe<QuestErrorReceivedMailMessage>(this);

			// Drops any pending list request before the rows are destroyed.
			Holder.SafeRelease(ref _getQuestListHolder);
            ClearList();
            // The manager is null-checked only here; every other use in this class dereferences it
            // directly.
            if(MenuContext.QuestsManager != null)
			{
                MenuContext.QuestsManager.markAsViewed();
			}
            base.OnHideActions();
        }

        #region MailSubscriber implementation

        public void MailReceived(FacebookLinkChangedMailMessage message)
        {
            // This is the only caller that passes force as true to QuestsManager.list.
            UpdateList(true);
        }

        public void MailReceived(QuestSkippedMailMessage message)
        {
            // A skipped quest only changes the counters, so the rows are kept and only the numbers
            // are refreshed.
            UpdateInfo();
        }

        public void MailReceived(QuestFinishedMailMessage message)
        {
            UpdateList();
        }

        public void MailReceived(QuestErrorReceivedMailMessage message)
        {
            ErrorReceived(message.FailInfo);
        }

        #endregion

        #region Click actions

        public void OnSkipQuestionClick()
        {
            // The localized description must contain a {0} placeholder, which receives
            // SkipsPerDay.
            UniversalPopup.CreateSimple(Game.Localization.Localization.GetText(QuestListPart.SkipNotificationTitle), string.Format(Game.Localization.Localization.GetText(QuestListPart.SkipNotificationDesc, false), MenuContext.QuestsManager.SkipsPerDay), null);
        }

        public void OnQuestQuestionClick()
        {
            UniversalPopup.CreateSimple(Game.Localization.Localization.GetText(QuestListPart.QuestCapNotitficationTitle), Game.Localization.Localization.GetText(QuestListPart.QuestCapNotitficationDesc, false), null);
        }

        #endregion

        #region Private

        private void ClearList()
        {
            // Shrinks the content rect to zero before the new rows are added.
            _content.sizeDelta = Vector2.zero;
            foreach (RectTransform child in _content)
            {
                // Unity destroys the objects at the end of the frame, so the old rows remain
                // children until then.
                Destroy(child.gameObject);
            }
        }

        private void ErrorReceived(PlayerRequestFailInfo failedInfo)
        {
            PlayerRequestFailReason reason = failedInfo.reason;
            // Only the Maintenance reason gets its own text; every other reason shows the
            // no-connection popup.
            if (reason == PlayerRequestFailReason.Maintenance)
            {
                ErrorPopup.Create(string.Empty,  Game.Localization.Localization.GetText(QuestListPart.QuestsOnMaintenance, false), null, string.Empty);
            }
            else
            {
                ErrorPopup.CreateNoConnection();
            }
        }

        private void UpdateList(bool force = false)
        {
            ClearList();
            // The previous holder is released before it is replaced, so only the latest call
            // fills the list.
            Holder.SafeRelease(ref _getQuestListHolder);
            _getQuestListHolder = Game.Core.MenuContext.QuestsManager.list(
                delegate(List<QuestInfo> list)
                    {
                        // Counts only the quests that fall through to the common prefab. For
                        // example, in a list of 5 with one tutorial and one Facebook quest, the
                        // count is 3 and allCount is 5.
                        int currentDailyQuests = 0;
                        for(int i = 0; i < list.Count; ++i)
                        {
                            string prefabPath;
                            // The order of the checks decides the prefab: a quest matching several
                            // predicates gets the first one that matches.
                            if (Game.Core.MenuContext.QuestsManager.hasTutorial(list[i]))
                            {
                                prefabPath = "UI/ListElements/TutorialQuestListElement";
                            }
                            else if(Game.Core.MenuContext.QuestsManager.isFacebook(list[i]))
                            {
                                prefabPath = "UI/ListElements/FacebookQuestListElement";
                            }
                            else if(Game.Core.MenuContext.QuestsManager.isBirthday(list[i]))
                            {
                                prefabPath = "UI/ListElements/FestivalQuestListElement";
                            }
                            else if(Game.Core.MenuContext.QuestsManager.isDreamSquad(list[i]))
                            {
                                prefabPath = "UI/ListElements/DreamSquadQuestListElement";
                            }
                            else
                            {
                                currentDailyQuests++;
                                prefabPath = "UI/ListElements/CommonQuestListElement";
                            }

                            BaseQuestListElement element = UIUtils.InstantinateElement(prefabPath).GetComponent<BaseQuestListElement>();
                            element.FillQuestElementFields(list[i]);
                            // With worldPositionStays set to false, the row keeps its prefab-local
                            // layout under the content.
                            element.gameObject.transform.SetParent(_content, false);
                         }
                         UpdateView(currentDailyQuests, list.Count);
                     },
                delegate(int status, ResponseError code, ErrorMessage message)
                     {
                         PlayerRequestFailInfo failedInfo = RestClientUtils.GetFailInfo(status, code, message);
                         ErrorReceived(failedInfo);
                     },
                force);
        }

        private void UpdateInfo()
        {
            // This path counts daily quests with isDaily, not by elimination as UpdateList does,
            // and it does not touch the existing rows.
            _getQuestListHolder = Game.Core.MenuContext.QuestsManager.list(
                delegate(List<QuestInfo> list)
                    {
                        int currentDailyQuests = 0;
                        for (int i = 0; i < list.Count; ++i )
                        {
                            var info = list[i];

                            if (Game.Core.MenuContext.QuestsManager.isDaily(info) == true)
                            {
                                currentDailyQuests++;
                            }
                        }
                        UpdateView(currentDailyQuests, list.Count);
                    },
                delegate(int status, ResponseError code, ErrorMessage message)
                    {
                        PlayerRequestFailInfo failedInfo = RestClientUtils.GetFailInfo(status, code, message);
                        ErrorReceived(failedInfo);
                     },
                 false);
        }

        private void UpdateView(int dailyCount, int allCount)
        {
            // The quests are marked as viewed every time the counters are redrawn.
            MenuContext.QuestsManager.markAsViewed();

            string color;

            // With a capacity of 3, a count of 2 is shown in white. A count of 3 is shown in
            // #ff5500, shows the info icon and enables the info button.
            if (dailyCount < Game.Core.MenuContext.QuestsManager.QuestsCapacity)
            {
                color = "#ffffff";
            }
            else
            {
                color = "#ff5500";
            }

            // The format arguments are {0} for the colour, {1} for the daily count and {2} for the
            // capacity.
            _questCapText.text = string.Format(Game.Localization.Localization.GetText(QuestListPart.QuestCapTag, false), color, dailyCount, Game.Core.MenuContext.QuestsManager.QuestsCapacity);
            _questCapInfoIcon.SetActive(dailyCount >= Game.Core.MenuContext.QuestsManager.QuestsCapacity);
            _questCapInfoButton.interactable = dailyCount >= Game.Core.MenuContext.QuestsManager.QuestsCapacity;
            _skipText.text = string.Format(Game.Localization.Localization.GetText(QuestListPart.SkipCounterTag, false), Game.Core.MenuContext.QuestsManager.FreeSkips);
            // The empty-list text depends on the total number of quests, not on the daily count.
            _emptyListText.SetActive(allCount <= 0);
        }

        #endregion
    }
}
