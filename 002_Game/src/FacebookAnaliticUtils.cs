/*
 * Static helpers that log Facebook app events for level achieved, tutorial completion and
 * purchases. Each one quietly does nothing while the Facebook SDK is not initialized.
 */
using System.Collections.Generic;
using Facebook.Unity;

public static class FacebookAnaliticUtils
{
	public static void LogAchievedLevelEvent(int level)
	{
		if (!FB.IsInitialized)
		{
			return;
		}

		var parameters = new Dictionary<string, object>();
		// The level is sent as a string under the standard fb_level parameter.
		parameters["fb_level"] = level.ToString();
		FB.LogAppEvent("fb_mobile_level_achieved", null, parameters);
	}

	public static void LogCompletedTutorialEvent()
	{
		if (!FB.IsInitialized)
		{
			return;
		}

		FB.LogAppEvent("fb_mobile_tutorial_completion");
	}

	public static void LogPurchaseEvent(float amount, string currency, Dictionary<string, object> parameters)
	{
		if (!FB.IsInitialized)
		{
			return;
		}

		FB.LogPurchase(amount, currency, parameters);
	}
}
