using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI helpers: prefab instantiation and the number, time and text formats the labels use.
/// </summary>
public static class UIUtils
{
	/// <summary>
	/// How a shortened or fractional value is rounded to the digits shown.
	/// </summary>
	public enum RoundRule
	{
		Round,
		Floor,
		Ceiling,
	}

	/// <summary>
	/// Seconds within which a second tap counts as a double click.
	/// </summary>
	public const float DoubleClickTime = 0.3f;

	private const long SecondsInMinute = 60;
	private const long SecondsInHour = 60 * SecondsInMinute;
	private const long SecondsInDay = 24 * SecondsInHour;

	private static readonly string[] BigValueSuffixes = { "", "K", "M", "B" };

	/// <summary>
	/// Instantiates the Resources prefab at path under parent, keeping its local layout. A missing
	/// prefab throws, as Instantiate(null) does.
	/// </summary>
	public static GameObject InstantinateElement(string path, Transform parent = null)
	{
		var prefab = Resources.Load<GameObject>(path);
		return UnityEngine.Object.Instantiate(prefab, parent, false);
	}

	/// <summary>
	/// The element's component of type T, from a copy of the prefab at path.
	/// </summary>
	public static T InstantinateElement<T>(string path, Transform parent = null) where T : Component
	{
		return InstantinateElement(path, parent).GetComponent<T>();
	}

	/// <summary>
	/// Shortens a value to thousands (K), millions (M) or billions (B) from 1000 up, with at most
	/// one decimal (none without fraction), rounded by the rule: 1250 gives "1.3K", 999 gives
	/// "999", 150001 with Ceiling and no fraction gives "151K".
	/// </summary>
	public static string GetStringForBigValues(double value, RoundRule rule = RoundRule.Round, bool withFraction = true)
	{
		var suffix = 0;
		var scaled = value;
		while (Math.Abs(scaled) >= 1000 && suffix < BigValueSuffixes.Length - 1)
		{
			scaled /= 1000;
			suffix++;
		}
		var digits = withFraction ? 10.0 : 1.0;
		var rounded = Round(scaled * digits, rule) / digits;
		return rounded.ToString(withFraction ? "0.#" : "0", CultureInfo.InvariantCulture) + BigValueSuffixes[suffix];
	}

	/// <summary>
	/// The whole value with its thousands set apart by spaces and at most one decimal:
	/// 1234567 gives "1 234 567", 2.25 gives "2.3".
	/// </summary>
	public static string GetFormatedStringForBigValues(double value)
	{
		return Math.Round(value, 1, MidpointRounding.AwayFromZero).ToString("#,0.#", GroupedFormat);
	}

	/// <summary>
	/// An amount of money with its thousands set apart by spaces: 1250000 gives "1 250 000".
	/// </summary>
	public static string GetFormattedStringForMoney(long value)
	{
		return value.ToString("#,0", GroupedFormat);
	}

	/// <summary>
	/// The amount of a price's main currency (hard if it asks for hard, else soft, else its first),
	/// grouped as money; a price with no currency gives noPriceText.
	/// </summary>
	public static string ToPriceViewString(Price price, string noPriceText)
	{
		if (price == null || !price.IsValid)
			return noPriceText;
		if (price.Has(Price.CurrencyType.HARD))
			return GetFormattedStringForMoney(price.Get(Price.CurrencyType.HARD));
		if (price.Has(Price.CurrencyType.SOFT))
			return GetFormattedStringForMoney(price.Get(Price.CurrencyType.SOFT));
		foreach (var amount in price.Money.Values)
			return GetFormattedStringForMoney(amount);
		return noPriceText;
	}

	/// <summary>
	/// League scores, grouped as money.
	/// </summary>
	public static string GetStringForScores(long score)
	{
		return GetFormattedStringForMoney(score);
	}

	/// <summary>
	/// A trait value: one decimal for fractional traits ("12.5"), a whole number otherwise ("13").
	/// </summary>
	public static string GetFormattedStringForTraitValue(float value, bool isFloat)
	{
		return isFloat
			? Math.Round(value, 1, MidpointRounding.AwayFromZero).ToString("0.#", CultureInfo.InvariantCulture)
			: Math.Round(value, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A counter that does not grow past its limit: above it, the limit with a plus ("99+").
	/// </summary>
	public static string GetStringWithUpperLimit(long value, long limit = 99)
	{
		return value > limit ? limit.ToString(CultureInfo.InvariantCulture) + "+" : value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A countdown by its two largest units: "2d 05h", "5h 07m", "7m 05s", "5s". As a clock it
	/// reads "05:07" under an hour and "1:05:07" above. Negative time counts as zero; parts of a
	/// second are dropped.
	/// </summary>
	public static string GetStringForSeconds(double seconds, bool asClock = false)
	{
		var total = WholeSeconds(seconds);
		long days = total / SecondsInDay, hours = total % SecondsInDay / SecondsInHour;
		long minutes = total % SecondsInHour / SecondsInMinute, secs = total % SecondsInMinute;
		if (asClock)
		{
			return total >= SecondsInHour
				? string.Format("{0}:{1:00}:{2:00}", total / SecondsInHour, minutes, secs)
				: string.Format("{0:00}:{1:00}", minutes, secs);
		}
		if (days > 0)
			return string.Format("{0}d {1:00}h", days, hours);
		if (hours > 0)
			return string.Format("{0}h {1:00}m", hours, minutes);
		if (minutes > 0)
			return string.Format("{0}m {1:00}s", minutes, secs);
		return string.Format("{0}s", secs);
	}

	/// <summary>
	/// A countdown to the second: "02:03:04", with the days in front from one day up
	/// ("1d 02:03:04"). Negative time counts as zero.
	/// </summary>
	public static string GetFullStringForSeconds(double seconds)
	{
		var total = WholeSeconds(seconds);
		var clock = string.Format("{0:00}:{1:00}:{2:00}", total % SecondsInDay / SecondsInHour, total % SecondsInHour / SecondsInMinute, total % SecondsInMinute);
		return total >= SecondsInDay ? string.Format("{0}d {1}", total / SecondsInDay, clock) : clock;
	}

	/// <summary>
	/// A duration by the units it holds, leaving out the empty ones: 3600 gives "1h", 5400 gives
	/// "1h 30m", 90061 gives "1d 1h 1m 1s".
	/// </summary>
	public static string GetPromoStringForSeconds(double seconds)
	{
		var total = WholeSeconds(seconds);
		var parts = new System.Collections.Generic.List<string>();
		AddUnit(parts, total / SecondsInDay, "d");
		AddUnit(parts, total % SecondsInDay / SecondsInHour, "h");
		AddUnit(parts, total % SecondsInHour / SecondsInMinute, "m");
		AddUnit(parts, total % SecondsInMinute, "s");
		return parts.Count > 0 ? string.Join(" ", parts.ToArray()) : "0s";
	}

	/// <summary>
	/// A filter's duration by its largest whole unit: 3600 gives "1h", 172800 gives "2d",
	/// 90 gives "1m".
	/// </summary>
	public static string GetTimeFilterStringForSeconds(double seconds)
	{
		var total = WholeSeconds(seconds);
		if (total >= SecondsInDay)
			return total / SecondsInDay + "d";
		if (total >= SecondsInHour)
			return total / SecondsInHour + "h";
		if (total >= SecondsInMinute)
			return total / SecondsInMinute + "m";
		return total + "s";
	}

	/// <summary>
	/// Writes the value to the label; a missing label is skipped.
	/// </summary>
	public static void SetValueToText(Text label, string value)
	{
		if (label != null)
			label.text = value;
	}

	/// <summary>
	/// Breaks every rich text tag a player typed ("&lt;b&gt;" stays visible as typed instead of
	/// turning bold) by putting a zero-width space after each '&lt;'.
	/// </summary>
	public static string EscapeRichTextTags(string text)
	{
		return string.IsNullOrEmpty(text) ? text : text.Replace("<", "<\u200B");
	}

	/// <summary>
	/// The hard currency price of skipping an upgrade with the given seconds left, from the
	/// server's table (skipUpgradeTime seconds, skipUpgradeHard prices).
	/// </summary>
	public static int GetSkipUpgradeCost(float restTimeSec)
	{
		var param = Player.serverCustomParamsData;
		return param == null ? 0 : GetCostFromTable(param.skipUpgradeTime, param.skipUpgradeHard, restTimeSec);
	}

	/// <summary>
	/// The hard currency price of skipping a workshop production with the given seconds left, from
	/// the server's workshop table (WorkshopSkipUpgradeTime seconds, WorkshopSkipUpgradeHard prices).
	/// </summary>
	public static int GetWorkshopUpgradeCost(double restTimeSec)
	{
		var param = Player.serverCustomParamsData;
		return param == null ? 0 : GetCostFromTable(param.WorkshopSkipUpgradeTime, param.WorkshopSkipUpgradeHard, restTimeSec);
	}

	/// <summary>
	/// A price from a table of (seconds, price) points: linear from 0 up to the first point,
	/// between points, and at the last rate past the last one; rounded up. 0 without a table.
	/// </summary>
	private static int GetCostFromTable(System.Collections.Generic.IList<int> times, System.Collections.Generic.IList<int> costs, double restTimeSec)
	{
		if (times == null || costs == null)
			return 0;
		var count = Math.Min(times.Count, costs.Count);
		if (count == 0 || restTimeSec <= 0)
			return 0;
		double prevTime = 0, prevCost = 0;
		for (var i = 0; i < count; i++)
		{
			double time = times[i], cost = costs[i];
			if (restTimeSec <= time || i == count - 1)
			{
				var rate = time > prevTime ? (cost - prevCost) / (time - prevTime) : 0;
				return (int)Math.Ceiling(prevCost + (restTimeSec - prevTime) * rate);
			}
			prevTime = time;
			prevCost = cost;
		}
		return 0;
	}

	private static readonly NumberFormatInfo GroupedFormat = new NumberFormatInfo { NumberGroupSeparator = " ", NumberDecimalSeparator = "." };

	private static double Round(double value, RoundRule rule)
	{
		switch (rule)
		{
			case RoundRule.Floor:
				return Math.Floor(value);
			case RoundRule.Ceiling:
				return Math.Ceiling(value);
			default:
				return Math.Round(value, MidpointRounding.AwayFromZero);
		}
	}

	private static long WholeSeconds(double seconds)
	{
		return seconds > 0 ? (long)seconds : 0;
	}

	private static void AddUnit(System.Collections.Generic.List<string> parts, long count, string unit)
	{
		if (count > 0)
			parts.Add(count + unit);
	}

	/// <summary>
	/// The currency id of the gacha festival; UNDEFINED's while there is none.
	/// </summary>
	public static string GetGachaFestivalCurrencyId()
	{
		var festivals = Game.Core.MenuContext.FestivalManager;
		var festival = festivals != null ? festivals.GetFestival<Festivals.GachaFestival>() : null;
		return (festival != null ? festival.CurrencyId : Price.CurrencyType.UNDEFINED).TypeId;
	}

	/// <summary>
	/// The icon id of a currency: its server id.
	/// </summary>
	public static string GetCurrencyIconId(Price.CurrencyType currency)
	{
		return currency.TypeId;
	}

	/// <summary>
	/// Shows the currency's icon on the icon holder.
	/// </summary>
	public static void SetCurrencyIcon(Price.CurrencyType currency, ChangeIconById icon)
	{
		if (icon != null)
			icon.Change(GetCurrencyIconId(currency), currency.ToString());
	}

	/// <summary>
	/// The post-combat order of a team's score lines: more capture scores first, then more kills,
	/// then more damage.
	/// </summary>
	public static int BattleResultSortRules(BattleMechs.Client.Message.Battle.ScoreLineMessage a, BattleMechs.Client.Message.Battle.ScoreLineMessage b)
	{
		int result = b.capturedPoints.CompareTo(a.capturedPoints);
		if (result == 0)
			result = b.kills.CompareTo(a.kills);
		return result != 0 ? result : b.damage.CompareTo(a.damage);
	}

	/// <summary>
	/// The score lines of the last battle's result (MatchLogger), or an empty list.
	/// </summary>
	private static System.Collections.Generic.IList<BattleMechs.Client.Message.Battle.ScoreLineMessage> LastBattleScoreLines()
	{
		var info = Game.Logger.MatchLogger.info;
		if (info == null || info.matchResult == null || info.matchResult.scores == null)
			return new BattleMechs.Client.Message.Battle.ScoreLineMessage[0];
		return info.matchResult.scores;
	}

	/// <summary>
	/// The player's own score line in the last battle's result; null without one.
	/// </summary>
	public static BattleMechs.Client.Message.Battle.ScoreLineMessage PlayerScoreLine()
	{
		foreach (var line in LastBattleScoreLines())
			if (line.playerId == Player.id)
				return line;
		return null;
	}

	/// <summary>
	/// The last battle's score lines by team id.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<BattleMechs.Client.Message.Battle.ScoreLineMessage>> GetTeamMemberScoreLines()
	{
		var teams = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<BattleMechs.Client.Message.Battle.ScoreLineMessage>>();
		foreach (var line in LastBattleScoreLines())
		{
			var teamId = line.teamId ?? string.Empty;
			if (!teams.ContainsKey(teamId))
				teams[teamId] = new System.Collections.Generic.List<BattleMechs.Client.Message.Battle.ScoreLineMessage>();
			teams[teamId].Add(line);
		}
		return teams;
	}

	/// <summary>
	/// The ids of the other players (not bots, whose ids hold "_BOT") of the last battle.
	/// </summary>
	public static System.Collections.Generic.List<string> GetLastBattlePlayerIds()
	{
		var ids = new System.Collections.Generic.List<string>();
		foreach (var line in LastBattleScoreLines())
			if (!string.IsNullOrEmpty(line.playerId) && line.playerId != Player.id && line.playerId.IndexOf("_BOT") < 0)
				ids.Add(line.playerId);
		return ids;
	}
}
