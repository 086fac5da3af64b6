using System;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Localization;
using GameUI;

/// <summary>
/// Offers the player a league reward in a popup; the reward is collected (onClose) only when the
/// player confirms it with OK.
/// </summary>
public static class LeaguePopupFactory
{
	private const string PersonalSeasonEndTag = "league/personal_season_end";
	private const string ClanSeasonEndTag = "league/clan_season_end";
	private const string ClanLevelUpTag = "league/clan_level_up";

	public static UniversalPopup ShowPersonalLeagueSeasonEndPopup(LeagueRewardsResponseEntry reward, Action onClose)
	{
		return Show(PersonalSeasonEndTag, onClose);
	}

	public static UniversalPopup ShowClanLeagueSeasonEndPopup(LeagueRewardsResponseEntry reward, Action onClose)
	{
		return Show(ClanSeasonEndTag, onClose);
	}

	public static UniversalPopup ShowClanLeagueLevelUpPopup(LeagueRewardsResponseEntry reward, Action onClose)
	{
		return Show(ClanLevelUpTag, onClose);
	}

	private static UniversalPopup Show(string tag, Action onClose)
	{
		return UniversalPopup.CreateSimple(Localization.GetText(tag + "_caption"), Localization.GetText(tag + "_text"), onClose);
	}
}
