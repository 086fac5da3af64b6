// Stands in for the IronSource mediation SDK for Unity: no ad network is here, so no rewarded video is ever available and showing one fails.
using System;

public class IronSource
{
	private static readonly IronSource _agent = new IronSource();

	public static IronSource Agent
	{
		get { return _agent; }
	}

	public bool isRewardedVideoAvailable()
	{
		return false;
	}

	/// <summary>
	/// No placement has a cap here.
	/// </summary>
	public bool isRewardedVideoPlacementCapped(string placementName)
	{
		return false;
	}

	/// <summary>
	/// Fails at once through onRewardedVideoAdShowFailedEvent: no video is loaded.
	/// </summary>
	public void showRewardedVideo()
	{
		IronSourceEvents.RaiseShowFailed(IronSourcePlugin.RewardedVideoError());
	}

	public void showRewardedVideo(string placementName)
	{
		IronSourceEvents.RaiseShowFailed(IronSourcePlugin.RewardedVideoError());
	}

	/// <summary>
	/// Writes the integration check to the log.
	/// </summary>
	public void validateIntegration()
	{
		UnityEngine.Debug.Log("IronSource: no ad network adapter is integrated; rewarded video is unavailable");
	}
}

/// <summary>
/// Starts the SDK for a user and turns on its ad units.
/// </summary>
public static class IronSourcePlugin
{
	private static bool _initialized;
	private static bool _rewardedVideoActive;

	public static void Initialize(string userId, string appKey)
	{
		_initialized = true;
	}

	public static void ActivateAdUnit(string adUnit)
	{
		if (!_initialized)
			UnityEngine.Debug.LogError("IronSource: Initialize must be called before ActivateAdUnit");
		else if (adUnit == IronSourceAdUnits.REWARDED_VIDEO)
			_rewardedVideoActive = true;
	}

	internal static IronSourceError RewardedVideoError()
	{
		return new IronSourceError(_rewardedVideoActive ? 509 : 508, _rewardedVideoActive ? "No ads to show" : "Rewarded video ad unit is not initialized");
	}
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
}

/// <summary>
/// The SDK's callbacks. Nothing here raises them by itself; only a failed show does.
/// </summary>
public static class IronSourceEvents
{
#pragma warning disable 67 // raised by ad networks, and none is here
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;
#pragma warning restore 67

	internal static void RaiseShowFailed(IronSourceError error)
	{
		var handler = onRewardedVideoAdShowFailedEvent;
		if (handler != null)
			handler(error);
	}
}

/// <summary>
/// A placement named in rewarded-video callbacks.
/// </summary>
public class IronSourcePlacement
{
}

public class IronSourceError
{
	public IronSourceError(int errorCode, string errorDescription)
	{
		Code = errorCode;
		Description = errorDescription;
	}

	public int Code { get; private set; }

	public string Description { get; private set; }

	public override string ToString()
	{
		return Code + " : " + Description;
	}
}
