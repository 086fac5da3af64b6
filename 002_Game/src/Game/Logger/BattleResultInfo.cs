/*
 * Groups the data logged for one battle result: the outcome, a list of rewards with separate
 * premium and repair rewards, the quests it affected, and personal league, clan league and battle
 * chest status messages.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.battle.League;
using BattleMechs.Client.Message.Battle.Event;
using BattleMechs.Client.Message.Chest;

namespace Game.Logger
{
    public class BattleResultInfo
    {
        public BattleResult            Result;
        public List<RewardInfo>         rewards;
        public RewardInfo               premium;
        public RewardInfo               repair;
        public QuestList                affectedQuests;
        public LeagueResultMessage      leagueResult;
        public BattleChestStatusMessage BattleChestStatusMessage;
        public ClanLeagueResultMessage  clanLeagueResult;
    }
}
