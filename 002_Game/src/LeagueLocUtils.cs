/*
 * Builds localization keys for league and division names from the lowercased league id and looks
 * them up through Localization. Personal names carry the division number as a Roman numeral,
 * either formatted into the localized text or appended after the league name. Clan names put the
 * plain number into the key itself. Entry points that take a LeagueManager.LeagueType use the
 * personal path for Personal and the clan path for every other type.
 */
using BattleMechs.Client.Api.V1.Leagues;
using Game.Localization;

/// <summary>
/// Класс для локализации названия лиг и дивизионов
/// </summary>
public static class LeagueLocUtils
{
    /// <summary>
    /// Key templates: {0} receives the lowercased league id, and the clan template also takes the
    /// division number appended to it.
    /// </summary>
    private const string DivisionLocTag = "league/name_league_{0}";
    private const string DivisionProfileLocTag = "league/name_league_{0}_profile";
    private const string LeagueLocTag = "league/league_{0}";
    private const string ClanLeagueLocTag = "clan/league/{0}";

    /// <summary>
    /// Extension method. The personal path yields an empty string for a null division, whereas the
    /// clan path dereferences the division.
    /// </summary>
    public static string GetDivisionName(this DivisionInfo division, LeagueManager.LeagueType leagueType)
    {
        return leagueType == LeagueManager.LeagueType.Personal ?
            GetPersonalDivisionLocalizationString(division) :
            GetClanDivisionLocalizationString(division);
    }

    /// <summary>
    /// A personal short name is the league text, a space and the Roman division. For example,
    /// league "Gold" with number 3 gives the text for "league/league_gold" followed by " III".
    /// Number 0 leaves a trailing space.
    /// </summary>
    public static string GetDivisionNameShort(DivisionInfo division, LeagueManager.LeagueType leagueType)
    {
        return leagueType == LeagueManager.LeagueType.Personal ?
            $"{GetPersonalLeagueLocalizationString(division)} {GetRomeDivisionNumber(division.Number)}" :
            GetClanDivisionLocalizationString(division);
    }

    public static string GetPersonalDivisionNameShort(string league, int division)
    {
        return $"{GetPersonalLeagueLocalizationString(league)} {GetRomeDivisionNumber(division)}";
    }

    public static string LocalizeLeagueName(DivisionInfo division, LeagueManager.LeagueType leagueType)
    {
        return leagueType == LeagueManager.LeagueType.Personal ?
            GetPersonalLeagueLocalizationString(division) :
            GetClanDivisionLocalizationString(division);
    }

    private static string GetClanDivisionLocalizationString(DivisionInfo division)
    {
        // A division number of 0 or less adds no suffix. League "Gold" with number 2 looks up
        // "clan/league/gold2", and number 0 looks up "clan/league/gold".
        string numberSuffix = division.Number > 0 ? division.Number.ToString() : string.Empty;
        var locTag = string.Format(ClanLeagueLocTag, division.League.ToLower() + numberSuffix);

        return Localization.GetText(locTag, true);
    }

    public static string GetPersonalLeagueLocalizationString(DivisionInfo division)
    {
        return GetPersonalLeagueLocalizationString(division.League);
    }

    public static string GetPersonalLeagueLocalizationString(string league)
    {
        var locTag = string.Format(LeagueLocTag, league.ToLowerInvariant());

        return Localization.GetText(locTag, false);
    }

    public static string GetClanLeagueLocalizationString(string league)
    {
        var locTag = string.Format(ClanLeagueLocTag, league.ToLowerInvariant());

        return Localization.GetText(locTag, false);
    }

    public static string GetClanLeagueShortLocaliztionString(string league)
    {
        var locTag = string.Format(ClanLeagueLocTag, league.ToLowerInvariant());
        var fullName = Localization.GetText(locTag, false);
        // Returns only the first character of the localized name; an empty localized text makes
        // Substring(0, 1) throw ArgumentOutOfRangeException.
        return fullName.Substring(0, 1);
    }

    public static string GetPersonalDivisionLocalizationString(DivisionInfo division)
    {
        if (division != null)
        {
            string divisionLocaKey = string.Format(DivisionLocTag, division.League.ToLowerInvariant());

            string romeNumber = GetRomeDivisionNumber(division.Number);

            // The Roman numeral fills the key's format slot. Trim removes outer whitespace, such
            // as the gap left when division 0 gives an empty numeral.
            return Localization.GetFormattedText(divisionLocaKey, romeNumber).Trim();
        }
        return string.Empty;
    }

    public static string GetPersonalDivisionLocalizationString(string leagueType, int division)
    {
        string divisionLocaKey = string.Format(DivisionLocTag, leagueType.ToLowerInvariant());

        string romeNumber = GetRomeDivisionNumber(division);

        return Localization.GetFormattedText(divisionLocaKey, romeNumber).Trim();
    }

    /// <summary>
    /// Same result as the personal division name, but with the profile key template; returns an
    /// empty string for null.
    /// </summary>
    public static string GetDivisionLocalizationStringForProfile(DivisionLite divisionLite)
    {
        return divisionLite != null
            ? Localization.GetFormattedText(
                string.Format(DivisionProfileLocTag, divisionLite.League.ToLowerInvariant()),
                GetRomeDivisionNumber(divisionLite.Number))
            : string.Empty;
    }

    /// <summary>
    /// Maps 1 to 6 to Roman numerals and 0 to an empty string. Any other number, including
    /// negatives and 7 or more, falls back to its decimal text; for example, 7 gives "7".
    /// </summary>
    private static string GetRomeDivisionNumber(int divisionNumber)
    {
        string division;
        switch (divisionNumber)
        {
            case 0:
                division = string.Empty;
                break;
            case 1:
                division = "I";
                break;
            case 2:
                division = "II";
                break;
            case 3:
                division = "III";
                break;
            case 4:
                division = "IV";
                break;
            case 5:
                division = "V";
                break;
            case 6:
                division = "VI";
                break;
            default:
                division = divisionNumber.ToString();
                break;
        }
        return division;
    }
}
