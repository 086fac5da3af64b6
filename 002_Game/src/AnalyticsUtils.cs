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
}
