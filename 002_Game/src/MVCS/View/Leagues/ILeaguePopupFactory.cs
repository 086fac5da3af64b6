/*
 * Opens clan and personal league popups: info popups from a DivisionInfo plus status data, and
 * level-up and season-end popups from results. The clan level-up popup and both season-end popups
 * take an onClose Action. The personal level-up popup takes a battle LeagueResultMessage in place
 * of a rewards entry and has no close callback.
 */
using BattleMechs.Client.Api.V1.Leagues;
using View.Leagues;

namespace MVCS.View.Leagues
{
    using BattleMechs.Client.Message.Battle;
    using System;

    public interface ILeaguePopupFactory
    {
        void ShowClanLeagueInfoPopup(DivisionInfo data, LeagueInfoPopupItem.LeagueInfoStatusData leagueInfoStatusData);
        void ShowPersonalLeagueInfoPopup(DivisionInfo data, LeagueInfoPopupItem.LeagueInfoStatusData leagueInfoStatusData);
        void ShowClanLeagueLevelUpPopup(LeagueRewardsResponseEntry leagueRewards, Action onClose);
        void ShowClanLeagueSeasonEndPopup(LeagueRewardsResponseEntry leagueRewards, Action onClose);
        void ShowPeronalLeagueLevelUpPopup(LeagueResultMessage resultMessage);
        void ShowPersonalLeagueSeasonEndPopup(LeagueRewardsResponseEntry resultMessage, Action onClose);
    }
}
