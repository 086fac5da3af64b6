// Stands in for the AppsFlyer SDK for Unity: settings are kept, no install or event is tracked (nothing is sent).
using System;

public static class AppsFlyer
{
	private static string _devKey;
	private static string _appId;
	private static string _customerUserId;
	private static string _appsFlyerId;

	public static void init(string devKey)
	{
		_devKey = devKey;
	}

	public static void setAppsFlyerKey(string key)
	{
		_devKey = key;
	}

	public static void setAppID(string appleAppId)
	{
		_appId = appleAppId;
	}

	/// <summary>
	/// The game's own user id, sent along with later events.
	/// </summary>
	public static void setCustomerUserID(string id)
	{
		_customerUserId = id;
	}

	/// <summary>
	/// This install's id, made on first use.
	/// </summary>
	public static string getAppsFlyerId()
	{
		if (_appsFlyerId == null)
			_appsFlyerId = DateTime.UtcNow.Ticks + "-" + Guid.NewGuid().ToString("N");
		return _appsFlyerId;
	}

	/// <summary>
	/// Nothing is sent: no tracking service is reachable here.
	/// </summary>
	public static void trackAppLaunch()
	{
		CheckKey();
	}

	/// <summary>
	/// Nothing is sent: no tracking service is reachable here.
	/// </summary>
	public static void trackEvent(string eventName, string eventValue)
	{
		CheckKey();
	}

	/// <summary>
	/// Tracking needs the dev key and app id set first.
	/// </summary>
	private static void CheckKey()
	{
		if (string.IsNullOrEmpty(_devKey) || string.IsNullOrEmpty(_appId))
			UnityEngine.Debug.LogError("AppsFlyer: dev key and app id must be set before tracking");
	}
}
