using System.Text;
using Game.Localization;
using GameUI;

namespace MVCS.View.Quests.Clan
{
	/// <summary>
	/// The clan quests' details: each league with its quests (the player's marked), and the quests
	/// received against the limit, shown in the universal popup.
	/// </summary>
	public static class ClanQuestsStatusPopup
	{
		public static UniversalPopup Create(ClanQuestsStatusData data)
		{
			var text = new StringBuilder();
			foreach (var league in data.LeagueQuests)
			{
				text.AppendLine(string.Format(league.IsCurrentLeague ? "> {0}: {1}" : "{0}: {1}",
					Localization.GetText(league.LeagueId), league.NumQuests));
			}
			if (data.IsClanLeagueEnabled && data.QuestLimit >= 0)
				text.AppendLine(Localization.GetFormattedText("clan_quests_received", data.ReceivedQuests, data.QuestLimit));
			if (data.IsMaxLeague)
				text.AppendLine(Localization.GetText("clan_quests_max_league"));
			return UniversalPopup.CreateSimple(Localization.GetText("clan_quests_status_title"), text.ToString());
		}
	}
}
