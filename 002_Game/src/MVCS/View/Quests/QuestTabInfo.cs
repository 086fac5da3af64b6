/*
 * Plain data records for the quests screen: each tab's quests and badge count, and the selected
 * tab's status, which builds on the received-count, limit and clan-league fields.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;

namespace MVCS.View.Quests
{
	public class QuestTabInfo
	{
		public readonly List<QuestInfo> Items = new Collection<QuestInfo>();
		/// <summary>
		/// Quests the quests manager reports as modified; QuestsViewModel.Select recounts this for
		/// every tab on each call.
		/// </summary>
		public int ModifiedCount;
		public string TabId;
		public bool IsSelected;
		public string LocalizationKey;
		public bool IsClanMember;
	}

	public class QuestStatusInfo : QuestLimitInfo
	{
		public string SelectedTab;
		public int NumAvailableSkips;
		public long ClanNextUpdateDate;
		public bool IsClanMember;
	}

	public class QuestLimitInfo
	{
		public int ReceivedQuests;
		public long QuestLimit;
		public bool IsClanLeagueEnabled;
	}
}
