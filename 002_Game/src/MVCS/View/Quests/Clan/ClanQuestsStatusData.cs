using System.Collections.Generic;

namespace MVCS.View.Quests.Clan
{
	/// <summary>
	/// The clan quests' status for its popup: the quests each clan league gives, the player's league
	/// among them, and the quests received against the limit.
	/// </summary>
	public class ClanQuestsStatusData : QuestLimitInfo
	{
		public bool IsMaxLeague;
		public List<QuestLeagueData> LeagueQuests;
	}

	/// <summary>
	/// A clan league and the number of quests it gives.
	/// </summary>
	public class QuestLeagueData
	{
		public bool IsCurrentLeague;
		public string LeagueId;
		public long NumQuests;
	}
}
