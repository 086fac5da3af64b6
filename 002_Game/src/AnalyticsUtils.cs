/// <summary>
/// The game's analytics events, reported through AppsFlyer.
/// </summary>
public static class AnalyticsUtils
{
	/// <summary>
	/// The server balance could not be loaded; the value is the error code.
	/// </summary>
	public static void TrackBalanceLoadFailed(string error)
	{
		AppsFlyer.trackEvent("balance_load_failed", error);
	}

	/// <summary>
	/// One step of the benchmark's scene test: its name, average frame rate and smoothness (the
	/// lowest frame rate over the average).
	/// </summary>
	public static void TrackBenchmarkSceneTestStepData(string stepName, float averageFps, float smoothness)
	{
		AppsFlyer.trackEvent("benchmark_scene_test_step", string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0};{1:F1};{2:F2}", stepName, averageFps, smoothness));
	}

	/// <summary>
	/// A festival's or happening's social link was clicked: where from, and the link's analytics
	/// key and style when it has them.
	/// </summary>
	public static void TrackFestivalSocialClick(string source, string analyticsKey = null, string styleKey = null)
	{
		AppsFlyer.trackEvent("festival_social_click", string.Join(";", source, analyticsKey ?? string.Empty, styleKey ?? string.Empty));
	}

	/// <summary>
	/// The player's answer to the rate-the-game prompt (RateResponses).
	/// </summary>
	public static void TrackRateUsChoice(string choice)
	{
		AppsFlyer.trackEvent("rate_us_choice", choice);
	}

	/// <summary>
	/// A matchmaking attempt failed: the server's error code, its message and which matchmaker.
	/// </summary>
	public static void OnMatchmakingFailed(BattleMechs.Client.Message.ResponseError code, string message, string matchmaker)
	{
		AppsFlyer.trackEvent("matchmaking_failed", string.Join(";", code.ToString(), message ?? string.Empty, matchmaker));
	}

	/// <summary>
	/// The player's answer to a window that asks for a permission (push notifications, the
	/// device's settings): the option chosen, the permission's state and the window's kind.
	/// </summary>
	public static void TrackPushRequestWindow(string option, string state, string windowType)
	{
		AppsFlyer.trackEvent("push_request_window", string.Join(";", option, state, windowType));
	}

	/// <summary>
	/// A rewarded video starts showing: the ads network and the place.
	/// </summary>
	public static void TrackVideoAdStartShow(string adsMode, VideoAdInGame placement)
	{
		AppsFlyer.trackEvent("video_ad_start_show", string.Join(";", adsMode, placement.ToString()));
	}

	/// <summary>
	/// How a rewarded video's showing ended: the ads network, the place and the result.
	/// </summary>
	public static void TrackVideoAdIntegrationFail(string adsMode, VideoAdInGame placement, AdsService.AdsShowResult result)
	{
		AppsFlyer.trackEvent("video_ad_show_result", string.Join(";", adsMode, placement.ToString(), result.ToString()));
	}

	/// <summary>
	/// The post-combat screen found no score line of the player in the battle's result.
	/// </summary>
	public static void DiagnosticPostCombatNoPlayerScoreInMatchResults(string battleId)
	{
		AppsFlyer.trackEvent("postcombat_no_player_score", battleId ?? string.Empty);
	}

	/// <summary>
	/// The transaction id of an App Store receipt (base64 text whose "purchase-info" is base64
	/// text again, holding "transaction-id"); null when the receipt holds none.
	/// </summary>
	public static string ParseRecieptForTransactionId(string base64Receipt)
	{
		var purchaseInfo = ReceiptValue(base64Receipt, "purchase-info");
		return purchaseInfo == null ? null : ReceiptValue(purchaseInfo, "transaction-id");
	}

	private static string ReceiptValue(string base64Text, string key)
	{
		try
		{
			var text = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(base64Text));
			var match = System.Text.RegularExpressions.Regex.Match(text, "\"" + key + "\"\\s*=\\s*\"([^\"]*)\"");
			return match.Success ? match.Groups[1].Value : null;
		}
		catch (System.FormatException)
		{
			return null;
		}
	}
}
