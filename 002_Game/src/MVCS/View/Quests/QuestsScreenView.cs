/*
 * Quests screen view that turns button and tab clicks into signals for the mediator and draws the
 * data it is given. Its child widgets are found by path each time a property is read. UpdateQuests
 * fills the quest list and the empty-list hint. UpdateQuestStatus sets the skip counter and the
 * upper info panel. UpdateBadges passes tab data to the tab group.
 */
using System.Collections.Generic;
using RSG;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using RestClient;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using ClientCommons;
using GameUI;
using Game.Core;
using Game.Localization;
using Solvovel.App.Components;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Unity;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;

namespace MVCS.View.Quests
{
	public class QuestsScreenView : ScreenView
	{
		private const string QuestsBonusQuestDescKey = "quests/bonus_quest_desc";
		private const string QuestlistemptyHintKey = "QuestListEmptyHint";

		#region Signals

		public readonly strange.extensions.signal.impl.Signal OnSkipInfo = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal OnBack = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal OnFindClan = new strange.extensions.signal.impl.Signal();

		public readonly strange.extensions.signal.impl.Signal OnClanDetails =
			new strange.extensions.signal.impl.Signal();

		public readonly strange.extensions.signal.impl.Signal<string> OnTabChanged =
			new strange.extensions.signal.impl.Signal<string>();

		public readonly strange.extensions.signal.impl.Signal<ContentItemInfo> OnInfo =
			new strange.extensions.signal.impl.Signal<ContentItemInfo>();

		#endregion // Signals

		#region Unity.Inspector fields

		/// <summary>
		/// Each of these properties looks up its child by path on every read, rather than caching
		/// it.
		/// </summary>
		private Solvovel.App.Components.Links.Common.WidgetLinks SkipPoints
		{
			get { return gameObject.RequireLinks<Solvovel.App.Components.Links.Common.WidgetLinks>("#skip-points"); }
		}

		private Button SkipInfoButton
		{
			get { return gameObject.GetComponent<Button>("#skip-points#info-button"); }
		}

		private Button BackButton
		{
			get { return gameObject.GetComponent<Button>("#back-button"); }
		}

		private QuestsUpperInfoPanel UpperInfoPanel
		{
			get { return gameObject.RequireLinks<QuestsUpperInfoPanel>("#upper-info-panel"); }
		}

		private Text NoQuestsText
		{
			get { return gameObject.GetComponent<Text>("#empty-text"); }
		}

		private QuestsTabGroup TabGroup
		{
			get { return gameObject.RequireLinks<QuestsTabGroup>("#tab-panel"); }
		}

		private QuestItemDataGroup QuestList
		{
			get { return gameObject.RequireLinks<QuestItemDataGroup>("#quests-data-group"); }
		}

		#endregion // Unity.Inspector fields

		#region View override

		protected override void OnRegister()
		{
			base.OnRegister();

			BackButton.onClick.MapListener(OnBack.Dispatch).DisposeWith(this);
			SkipInfoButton.onClick.MapListener(OnSkipInfo.Dispatch).DisposeWith(this);
			QuestList.UpgradeClanItem.FindClanButton.onClick.MapListener(OnFindClan.Dispatch).DisposeWith(this);
			QuestList.UpgradeClanItem.DetailsButton.onClick.MapListener(OnClanDetails.Dispatch).DisposeWith(this);
			// Each reward item forwards its info click as OnInfo with that item's content data.
			// The item is disposed with the view.
			QuestList.UpgradeClanItem.Rewards.SetupItem(item =>
			{
				item.OnInfo.MapListener(() => OnInfo.Dispatch(item.Content.Data)).DisposeWith(this);
				item.DisposeWith(this);
			});
			UpperInfoPanel.ClanStatusPanel.NoClan.Button.onClick.MapListener(OnFindClan.Dispatch).DisposeWith(this);
			UpperInfoPanel.ClanStatusPanel.DisposeWith(this);

			// Each tab's selection is re-dispatched as OnTabChanged with the tab id, which the
			// mediator uses to reselect and redraw.
			TabGroup.SetupItem(x =>
			{
				x.OnSelected
					.MapListener(OnTabChanged.Dispatch)
					.DisposeWith(this);
			});

			TabGroup.SetupItem(x => { x.DisposeWith(this); });
		}

		#endregion // View override

		#region Public methods

		public void UpdateQuests(List<QuestInfo> modelSelectedTabQuests, List<ContentItemInfo> clanUpgradeRewards, QuestStatusInfo questStatus)
		{
			QuestList.SetData(modelSelectedTabQuests, clanUpgradeRewards, questStatus.IsClanMember);
			// The empty hint is shown only when the selected tab has no quests, and its text
			// depends on the tab.
			UpdateNoQuestsText(modelSelectedTabQuests.Count > 0, questStatus);
		}

		public void UpdateQuestStatus(QuestStatusInfo data, bool hasNoAdsQuests)
		{
			// Skips are shown only if all four checks hold. The tab is not BONUS. There is a quest
			// without ads, or the quest-progress ad is hidden. At least one quest is received. The
			// skip count is not negative. Example: DAILY, 3 quests, 2 skips, a quest with
			// adAvailable false gives a visible counter showing 2.
			bool showSkipInfo = data.SelectedTab != "BONUS";
			showSkipInfo &= hasNoAdsQuests || !MenuContext.VideoAdStateService.IsVisible(VideoAdInGame.QuestProgress);
			showSkipInfo &= data.ReceivedQuests > 0;
			showSkipInfo &= data.NumAvailableSkips >= 0;

			SkipPoints.SetVisible(showSkipInfo);
			if (showSkipInfo)
				SkipPoints.Value.TrySetText(data.NumAvailableSkips.ToString());

			UpperInfoPanel.ActivateState(IsUpperPanelAvailable(data), data);
		}

		/// <summary>
		/// DAILY shows the panel only when it has quests. CLAN shows it only for clan members.
		/// Every other tab hides it.
		/// </summary>
		private bool IsUpperPanelAvailable(QuestStatusInfo data)
		{
			switch (data.SelectedTab)
			{
				case "DAILY":
					return data.ReceivedQuests > 0;
				case "CLAN":
					return data.IsClanMember;
				default:
					return false;
			}
		}

		public void UpdateBadges(IList<QuestTabInfo> modelTabInfo)
		{
			TabGroup.SetData(modelTabInfo);
		}

		#endregion // Public methods

		private void UpdateNoQuestsText(bool hasQuests, QuestStatusInfo status)
		{
			NoQuestsText.TrySetActive(!hasQuests);
			NoQuestsText.TrySetText(GetNoQuestText(status));
		}

		/// <summary>
		/// On the CLAN tab a player outside a clan gets an empty hint. BONUS uses its own
		/// description text.
		/// </summary>
		private string GetNoQuestText(QuestStatusInfo status)
		{
			switch (status.SelectedTab)
			{
				case "BONUS":
					return Localization.GetText(QuestsBonusQuestDescKey);
				case "CLAN":
					return status.IsClanMember ? Localization.GetText(QuestlistemptyHintKey) : string.Empty;
				default:
					return Localization.GetText(QuestlistemptyHintKey);
			}
		}
	}
}
