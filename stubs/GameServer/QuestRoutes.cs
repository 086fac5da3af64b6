// Stands in for the game server's quest handlers: the player's quests, their progress and the rewards of finished ones.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;

namespace GameServer
{
	internal sealed partial class Routes
	{
		/// <summary>
		/// The player's quests: the daily "win_battles" finished (3 of 3) and "destroy_mechs" under
		/// way (4 of 10), the bonus "join_clan" (0 of 1), and for a clan member the clan's "clan_wins"
		/// finished (5 of 5) and "clan_kills" (7 of 20); each pays its soft reward once claimed.
		/// </summary>
		public readonly List<QuestInfo> Quests = new List<QuestInfo>
		{
			Quest("DAILY", "win_battles", 3, 3, 500),
			Quest("DAILY", "destroy_mechs", 4, 10, 800),
			Quest("BONUS", "join_clan", 0, 1, 300),
			Quest("CLAN", "clan_wins", 5, 5, 400),
			Quest("CLAN", "clan_kills", 7, 20, 600)
		};

		private void AddQuestRoutes()
		{
			_handlers["quest/list"] = (p, read) => QuestListMessage(new QuestList());
			_handlers["quest/finish"] = (p, read) => FinishQuest((BeanWithId)read(typeof(BeanWithId)));
			_handlers["common/badge"] = (p, read) => Badges((BadgeRequestMessage)read(typeof(BadgeRequestMessage)));
		}

		private static QuestInfo Quest(string tab, string id, int current, int target, long soft)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return new QuestInfo
			{
				id = id, name = id, tab = tab, current = current, target = target, createTime = now, modificationMillis = now,
				labels = new Collection<string>(),
				Rewards = new List<ContentItemInfo> { new ContentItemInfo { Type = "CURRENCY", Id = "SOFT", Value = soft } }
			};
		}

		/// <summary>
		/// The quests the player is given: the clan's only while he is in a clan.
		/// </summary>
		private List<QuestInfo> PlayerQuests()
		{
			return Quests.FindAll(q => q.tab != "CLAN" || _clan != null);
		}

		/// <summary>
		/// The list with the hard reward of a clan league's update; a clan member's also holds his
		/// clan's league and the clan quests' next update, in a day.
		/// </summary>
		private T QuestListMessage<T>(T list) where T : QuestList
		{
			list.freeSkips = 1;
			list.skipPrice = 10;
			list.quests = new Collection<QuestInfo>();
			list.quests.AddRange(PlayerQuests());
			list.ClanLeagueUpdateRewards = new List<ContentItemInfo> { new ContentItemInfo { Type = "CURRENCY", Id = "HARD", Value = 50 } };
			if (_clan != null)
			{
				list.ClanLeague = ClanLeague(_clan.Score).Division.League;
				list.NextUpdate = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds();
			}
			return list;
		}

		/// <summary>
		/// The unseen counts: the quests changed after the player's viewed mark, and the newest change.
		/// </summary>
		private BadgeResponseMessage Badges(BadgeRequestMessage request)
		{
			long viewed = request != null ? request.questLastModificationViewed : 0;
			var answer = new BadgeResponseMessage();
			foreach (var quest in PlayerQuests())
			{
				if (quest.modificationMillis > viewed)
					answer.questBadge++;
				answer.lastQuestModificationTime = Math.Max(answer.lastQuestModificationTime, quest.modificationMillis);
			}
			return answer;
		}

		/// <summary>
		/// Pays a finished quest's soft reward and takes the quest away; an unfinished one is refused.
		/// </summary>
		private object FinishQuest(BeanWithId bean)
		{
			var quest = Quests.Find(q => bean != null && q.id == bean.id);
			if (quest == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No quest " + (bean == null ? null : bean.id) };
			if (quest.current < quest.target)
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "Quest " + quest.id + " is not finished" };
			Quests.Remove(quest);
			var player = Data.Player;
			foreach (var reward in quest.Rewards)
			{
				if (reward.Id == "SOFT")
					player.softMoney += reward.Value;
			}
			var result = QuestListMessage(new QuestEndResult());
			result.softMoney = player.softMoney;
			result.hardMoney = player.hardMoney;
			result.rpMoney = player.researchPoints;
			result.premiumUntil = player.premiumUntil;
			return result;
		}
	}
}
