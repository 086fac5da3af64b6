/*
 * Supplies league reward icons: PrepareData takes the divisions and returns a promise, GetIconData
 * returns icon entries directly. The personal variant adds chest button handlers.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message.Chest;
using RSG;

namespace MVCS.View.Leagues
{
    public interface ILeagueRewardContainerService
    {
        IPromise PrepareData(List<DivisionInfo> divisions);
        List<DivisionInfoForLeagues> GetIconData();
    }

    public interface IPersonalLeagueRewardContainerService : ILeagueRewardContainerService
    {

        void OnBattleChestButton(BattleChestInfoMessage battleChestInfo);
        void OnRegularChestButton(ChestRewardMessage chestReward);
    }
}
