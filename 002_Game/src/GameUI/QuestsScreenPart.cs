/*
 * Shows the quest list in two tabs, with daily quests in Common mode and all others in Bonus mode.
 * Show subscribes to quest mail and tab changes, shows a loading splash and requests the list with
 * force set. Hiding unsubscribes, destroys the items and marks quests as viewed. Each successful
 * request stores the list, counts modified quests per group and then runs FullUpdate, which
 * rebuilds the items, or LightUpdate, which only refreshes the status panel and tab badges.
 * Failures from the request or from mail open a maintenance or no-connection popup.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Mail;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	public class QuestsScreenPart : BaseUIScreenPart, IMailSubscriber<QuestSkippedMailMessage>,
		IMailSubscriber<QuestFinishedMailMessage>, IMailSubscriber<QuestErrorReceivedMailMessage>
	{
		/// <summary>
		/// OnTabChanged casts the tab index directly, so this order must match the tabs: 0 is Bonus
		/// and 1 is Common.
		/// </summary>
		private enum ScreenMode
		{
			Bonus,
			Common
		} 
		
		[SerializeField] private Text _skipText;
		[SerializeField] private GameObject _skipBlock;
		[SerializeField] private Text _questCapText;
		[SerializeField] private GameObject _questCapInfoIcon;
		[SerializeField] private GameObject _capAndSkipPanel;
		[SerializeField] private Button _questCapInfoButton;
		[SerializeField] private RectTransform _content;
		[SerializeField] private Text _emptyListText;
		[SerializeField] private BaseTabController _modeTabController;

		[SerializeField] private GameObject _bonusBadgePanel;
		[SerializeField] private Text _bonusBadge;
		[SerializeField] private GameObject _commonBadgePanel;
		[SerializeField] private Text _commonBadge;
		
		private Holder _getQuestListHolder;
		/// <summary>
		/// Holds Bonus, the default value, until a tab change calls SetMode.
		/// </summary>
		private ScreenMode _mode;
		private List<QuestInfo> _list;
		/// <summary>
		/// Per-group counts of modified quests, shown as tab badges.
		/// </summary>
		private int _bonusQuestCount;
		private int _commonQuestCount;

		private const string SkipCounterTag = "QuestSkipCounterTag";
		private const string SkipNotificationTitle = "QuestSkipNotificationTitle";
		private const string SkipNotificationDesc = "QuestSkipNotificationDesc";
		private const string QuestCapTag = "QuestCapacityTag";
		private const string QuestCapNotitficationTitle = "QuestCapacityNotitficationTitle";
		private const string QuestCapNotitficationDesc = "QuestCapacityNotitficationDesc";
		private const string QuestsOnMaintenance = "QuestsOnMaintenance";
		private const string CommonQuestListEmptyHint = "QuestListEmptyHint";
		private const string BonusQuestListEmptyHint = "quests/bonus_quest_desc";

		public override void Show(System.Action onFinallyShowed)
		{
			base.Show(onFinallyShowed);

			Subscribe();
			MenuContext.CoreGameUI.ShowLoadingSplash(true);
			UpdateList(FullUpdate, true);
		}

		protected override void OnHideActions()
		{
			Unsubscribe();
			ClearList();

			if (MenuContext.QuestsManager != null)
				MenuContext.QuestsManager.markAsViewed();
			
			base.OnHideActions();
		}

		/// <summary>
		/// A skip only refreshes status and badges from the re-fetched list, while a finished quest
		/// also rebuilds the items.
		/// </summary>
		public void MailReceived(QuestSkippedMailMessage message)
		{
			UpdateList(LightUpdate, false);
		}

		public void MailReceived(QuestFinishedMailMessage message)
		{
			UpdateList(FullUpdate, false);
		}

		public void MailReceived(QuestErrorReceivedMailMessage message)
		{
			ErrorReceived(message.FailInfo);
		}

		public void OnSkipQuestionClick()
		{
			var title = Localization.GetText(SkipNotificationTitle, true);
			var desc = Localization.GetFormattedText(SkipNotificationDesc, false, MenuContext.QuestsManager.SkipsPerDay);
			
			UniversalPopup.CreateSimple(title, desc, null);
		}

		public void OnQuestQuestionClick()
		{
			var title = Localization.GetText(QuestCapNotitficationTitle, true);
			var desc = Localization.GetText(QuestCapNotitficationDesc, false);
			
			UniversalPopup.CreateSimple(title, desc, null);
		}

		public void OnBackClick()
		{
			UIScreen.Show(ScreensManager.Screens.Garage, null);
		}

		private void Subscribe()
		{
			MailMessenger.Subscribe<QuestSkippedMailMessage>(this);
			MailMessenger.Subscribe<QuestFinishedMailMessage>(this);
			MailMessenger.Subscribe<QuestErrorReceivedMailMessage>(this);
			_modeTabController.onTabChanged += OnTabChanged;
		}

		private void Unsubscribe()
		{
			MailMessenger.Unsubscribe<QuestSkippedMailMessage>(this);
			MailMessenger.Unsubscribe<QuestFinishedMailMessage>(this);
			MailMessenger.Unsubscribe<QuestErrorReceivedMailMessage>(this);
			Holder.SafeRelease(ref _getQuestListHolder);
			_modeTabController.onTabChanged -= OnTabChanged;
		}

		private void ClearList()
		{
			// Destroy is deferred to the end of the frame, so removing children while enumerating
			// _content doesn't upset the loop, though the old items still exist during this frame.
			_content.sizeDelta = Vector2.zero;
			
			foreach (RectTransform rectTransform in _content)
			{
				Object.Destroy(rectTransform.gameObject);
			}
		}

		private void ErrorReceived(PlayerRequestFailInfo failedInfo)
		{
			var failReason = failedInfo.reason;
			
			// Only maintenance gets its own message, and every other reason shows the
			// no-connection popup.
			if (failReason == PlayerRequestFailReason.Maintenance)
				ErrorPopup.Create(string.Empty, Localization.GetText(QuestsOnMaintenance, false), null, string.Empty);
			else
				ErrorPopup.CreateNoConnection(null);
		}

		private void UpdateList(System.Action onSuccess, bool force)
		{
			// A newer call releases the holder of any request still pending.
			Holder.SafeRelease(ref _getQuestListHolder);
			_getQuestListHolder = MenuContext.QuestsManager.list(
				(list) =>
				{
					Holder.SafeRelease(ref _getQuestListHolder);
					MenuContext.CoreGameUI.HideLoadingSplash();
					_list = list;
					// Example: with three daily quests, two of them modified, and one modified
					// bonus quest, _commonQuestCount is 2 and _bonusQuestCount is 1.
					_bonusQuestCount = _list.FindAll(Bonus).FindAll(q => MenuContext.QuestsManager.isModified(q)).Count;
					_commonQuestCount = _list.FindAll(Common).FindAll(q => MenuContext.QuestsManager.isModified(q)).Count;
					onSuccess.SafeInvoke();
				},
				(status, code, message) =>
				{
					Holder.SafeRelease(ref _getQuestListHolder);
					MenuContext.CoreGameUI.HideLoadingSplash();
					var failInfo = RestClientUtils.GetFailInfo(status, code, message);
					ErrorReceived(failInfo);
				},
				force);
		}

		private void FillList()
		{
			ClearList();

			// The list is re-filtered from the last fetched data on each rebuild.
			var list = _mode == ScreenMode.Common ? _list.FindAll(Common) : _list.FindAll(Bonus);
			for (int i = 0; i < list.Count; i++)
			{
				var questJson = list[i];
				
				string listElementPath;
				// The checks run in this order, so a quest matching several kinds gets the first
				// template, for example a tutorial quest that is also a payment quest uses the
				// tutorial element.
				if (MenuContext.QuestsManager.hasTutorial(questJson))
				{
					listElementPath = "UI/ListElements/TutorialQuestListElement";
				}
				else if (MenuContext.QuestsManager.isFacebook(questJson))
				{
					listElementPath = "UI/ListElements/FacebookQuestListElement";
				}
				else if (MenuContext.QuestsManager.isBirthday(questJson))
				{
					listElementPath = "UI/ListElements/FestivalQuestListElement";
				}
				else if (MenuContext.QuestsManager.isDreamSquad(questJson))
				{
					listElementPath = "UI/ListElements/DreamSquadQuestListElement";
				}
				else if (MenuContext.QuestsManager.isPayment(questJson))
				{
					listElementPath = "UI/ListElements/PaymentQuestListElement";	
				}
				else if (MenuContext.QuestsManager.isYoutube(questJson))
				{
					listElementPath = "UI/ListElements/YouTubeQuestListElement";
				}
				else
				{
					listElementPath = "UI/ListElements/CommonQuestListElement";
				}
				
				var baseQuestListElement = UIUtils.InstantinateElement(listElementPath).GetComponent<BaseQuestListElement>();
				baseQuestListElement.FillQuestElementFields(questJson);
				// Passing false keeps the prefab's local layout under the content parent.
				baseQuestListElement.gameObject.transform.SetParent(_content, false);
			}
		}

		private void FillStatus()
		{
			if (_mode == ScreenMode.Common)
			{
				var commonQuests = _list.FindAll(Common);
				var questCount = commonQuests.Count;
				// Example: with a capacity of 5, four daily quests show white, while five or more
				// show orange and also enable the info icon and its button.
				var capColor = questCount < MenuContext.QuestsManager.QuestsCapacity ? "#ffffff" : "#ff5500";
				_capAndSkipPanel.SetActive(true);
				_questCapText.text = Localization.GetFormattedText(QuestCapTag, false, capColor, questCount,
					MenuContext.QuestsManager.QuestsCapacity);
				_questCapInfoIcon.SetActive(questCount >= MenuContext.QuestsManager.QuestsCapacity);
				_questCapInfoButton.interactable = questCount >= MenuContext.QuestsManager.QuestsCapacity;
				_skipText.text = Localization.GetFormattedText(SkipCounterTag, false, MenuContext.QuestsManager.FreeSkips);
				// The skip counter is hidden while the quest-progress video ad is visible.
				_skipBlock.SetActive(!MenuContext.VideoAdStateService.IsVisible(VideoAdInGame.QuestProgress));
				_emptyListText.gameObject.SetActive(questCount <= 0);
				_emptyListText.text = Localization.GetText(CommonQuestListEmptyHint, false);
			}
			else
			{
				// Bonus mode has no capacity or skips, so only the empty-list hint depends on the
				// count.
				var bonusQuestCount = _list.FindAll(Bonus).Count;
				_capAndSkipPanel.SetActive(false);
				_emptyListText.gameObject.SetActive(bonusQuestCount <= 0);
				_emptyListText.text = Localization.GetText(BonusQuestListEmptyHint, false);
			}
		}

		private void FillBadges()
		{
			// The zero is written back into the field, so after a tab switch the tab that was open
			// shows no badge until the next list request recounts.
			_bonusQuestCount = _mode == ScreenMode.Bonus ? 0 : _bonusQuestCount;
			_bonusBadgePanel.SetActive(_bonusQuestCount > 0);
			_bonusBadge.text = _bonusQuestCount.ToString();
			_commonQuestCount = _mode == ScreenMode.Common ? 0 : _commonQuestCount;
			_commonBadgePanel.SetActive(_commonQuestCount > 0);
			_commonBadge.text = _commonQuestCount.ToString();
		}

		private void OnTabChanged(int index)
		{
			SetMode((ScreenMode) index);
		}

		/// <summary>
		/// This rebuilds from the stored list without re-fetching, so the counts stay as last
		/// loaded.
		/// </summary>
		private void SetMode(ScreenMode mode)
		{
			_mode = mode;
			FullUpdate();
			MenuContext.QuestsManager.markAsViewed();
		}

		private void FullUpdate()
		{
			FillList();
			LightUpdate();
		}

		private void LightUpdate()
		{
			FillStatus();
			FillBadges();
		}

		/// <summary>
		/// Used as a predicate; Bonus is its exact complement, so each quest appears in exactly one
		/// tab.
		/// </summary>
		private bool Common(QuestInfo quest)
		{
			return MenuContext.QuestsManager.isDaily(quest);
		}

		private bool Bonus(QuestInfo quest)
		{
			return !MenuContext.QuestsManager.isDaily(quest);
		}
	}
}
