/*
 * Holds the quests screen's state, rebuilt from a quest list on each Update. Quests are grouped
 * into per-tab records, the selected tab is remembered, and QuestStatus is filled from the quests
 * manager and player settings. Select marks one tab, recounts modified quests and writes that
 * tab's count and limit into QuestStatus. Update re-applies the last selection, so callers can
 * rebuild without losing the tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Common;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Core;
using Game.Mail;
using MVCS.View.Quests.Clan;
using Solvovel.App.Utils.Extensions;

namespace MVCS.View.Quests
{
	public class QuestsViewModel
	{
		public readonly List<QuestInfo> Cache = new Collection<QuestInfo>();
		public readonly List<QuestTabInfo> TabInfo = new List<QuestTabInfo>();

		public readonly QuestStatusInfo QuestStatus = new QuestStatusInfo();
		/// <summary>
		/// Lookup from tab id to the same record held in TabInfo; both are filled only by
		/// CreateTabInfo.
		/// </summary>
		private readonly Dictionary<string, QuestTabInfo> _questsByType = new Dictionary<string, QuestTabInfo>();
		private const string TabNamePattern = "quests/tab/{0}";

		private string _selectedTab;

		public string ClanLeague
		{
			get { return MenuContext.QuestsManager.ClanLeague; }
		}

		public List<IdWithLong> ClanLeagueToQuestNumber
		{
			get { return Player.CustomParamsData.ClanLeagueToQuestNumber; }
		}

		public List<ContentItemInfo> ClanLeagueUpdateRewards
		{
			get { return MenuContext.QuestsManager.ClanLeagueUpdateRewards; }
		}

		/// <summary>
		/// The fixed tabs are BONUS, DAILY, then CLAN when allowed. They exist even with no quests.
		/// Other tab ids seen in quests are appended in first-seen order.
		/// </summary>
		public void Update(List<QuestInfo> quests)
		{
			_questsByType.Clear();
			TabInfo.Clear();
			Cache.Clear();

			QuestStatus.NumAvailableSkips = MenuContext.QuestsManager.FreeSkips;
			QuestStatus.ClanNextUpdateDate = MenuContext.QuestsManager.ClanQuestsUpdateDate;
			QuestStatus.IsClanMember = !string.IsNullOrEmpty(MenuContext.QuestsManager.ClanLeague);
			QuestStatus.IsClanLeagueEnabled = Player.CustomParamsData.ClanLeagueEnabled;
			CreateTabInfo("BONUS");
			CreateTabInfo("DAILY");
			IsCanBeAtClan().May(() => CreateTabInfo("CLAN"));

			foreach (var item in quests)
			{
				Cache.Add(item);
				// Quests without a tab are rewritten in place to DAILY.
				if (string.IsNullOrEmpty(item.tab))
					item.tab = "DAILY";

				var key = item.tab;
				QuestTabInfo info;
				if (!_questsByType.TryGetValue(key, out info)) info = CreateTabInfo(key);

				info.IsSelected = _selectedTab == key;
				info.Items.Add(item);
				if (MenuContext.QuestsManager.IsModified(item))
					info.ModifiedCount++;
			}

			// Does nothing before the first Select. After it, this recomputes the status and
			// counts for the rebuilt tabs.
			_selectedTab.May(Select);
		}

		/// <summary>
		/// If no tab matches, the flags are all cleared but QuestStatus keeps its previous tab
		/// values.
		/// </summary>
		public void Select(string questType)
		{
			_selectedTab = questType;
			foreach (var item in TabInfo)
			{
				var isCurrentSelected = item.TabId == questType;
				item.IsSelected = isCurrentSelected;
				item.ModifiedCount = item.Items.SumIt(x => MenuContext.QuestsManager.IsModified(x) ? 1 : 0);
				if (!isCurrentSelected) continue;

				QuestStatus.SelectedTab = questType;
				QuestStatus.ReceivedQuests = item.Items.Count;
				QuestStatus.QuestLimit = GetQuestLimit(questType);
			}
		}

		/// <summary>
		/// Returns an empty list when no tab is selected or the selected tab no longer exists.
		/// </summary>
		public List<QuestInfo> GetSelectedTabQuests()
		{
			return TabInfo.Find(x => x.TabId == _selectedTab)
				.May(x => x.Items) ?? new List<QuestInfo>();
		}

		/// <summary>
		/// True only when clan quests are enabled and the player's level is at least the clan
		/// minimum.
		/// </summary>
		public bool IsCanBeAtClan()
		{
			var isClanQuestEnabled = Player.CustomParamsData.ClanQuestsEnabled;
			var isDefaultLevel = Player.level < Player.CustomParamsData.ClanParticipantMinLevel;
			return isClanQuestEnabled && !isDefaultLevel;
		}

		/// <summary>
		/// The current league is the maximum when it is the last entry in the
		/// league-to-quest-number list.
		/// </summary>
		public ClanQuestsStatusData GetClanStatusInfo() {
			return new ClanQuestsStatusData {
				IsMaxLeague = ClanLeagueToQuestNumber.Last().id == ClanLeague,
				LeagueQuests = ClanLeagueToQuestNumber.Map(x => new QuestLeagueData {
					IsCurrentLeague = x.id == ClanLeague,
					LeagueId = x.id,
					NumQuests = x.value
				}),
				QuestLimit = QuestStatus.QuestLimit,
				ReceivedQuests = QuestStatus.ReceivedQuests,
				IsClanLeagueEnabled = QuestStatus.IsClanLeagueEnabled
			};
		}

		private QuestTabInfo CreateTabInfo(string tabId)
		{
			var info = new QuestTabInfo
			{
				TabId = tabId,
				LocalizationKey = string.Format(TabNamePattern, tabId.ToLower()),
				IsClanMember = QuestStatus.IsClanMember
			};
			TabInfo.Add(info);
			_questsByType.Add(tabId, info);
			return info;
		}

		/// <summary>
		/// The limit is -1 for BONUS or any unknown tab, and for a clan league missing from the
		/// list.
		/// </summary>
		private long GetQuestLimit(string questType)
		{
			switch (questType)
			{
				case "DAILY":
					return MenuContext.QuestsManager.QuestsCapacity;
				case "CLAN":
					return GetClanQuestLimit();
				default:
					return -1;
			}
		}

		private long GetClanQuestLimit()
		{
			var limitInfo = ClanLeagueToQuestNumber.Find(x => x.id == ClanLeague);
			return limitInfo == null ? -1 : limitInfo.value;
		}
	}
}
