/*
 * Adapts the IronSource rewarded-video SDK to IAdsServiceProvider. Initialize must run first: it
 * stores the placement config that GetPlacementState and ShowAd read, starts the plugin with the
 * player id, activates the rewarded-video unit and hooks the SDK events that Deinitialize later
 * unhooks. The shared open and close handlers show a loading splash and mute audio while an ad
 * plays. ShowAd attaches its own one-shot close and fail handlers to report the outcome of a
 * single show. Show status and availability changes reach the game as MailMessenger messages.
 */
using System;
using Game;
using Game.Core;
using Game.Mail;
using Scripts.Utils;
using UnityEngine;

public class AdsProviderIronSource : IAdsServiceProvider
{
	private PlacementsConfig _placementsConfig;

	private const string NoPlacement = "NoPlacement";
	private const string NotAvailablePlacement = "NotAvailable";
	private const string DefaultPlacementRewardedVideo = "DefaultRewardedVideo";
	private const string AdsMode = "ironsource";

    /// <summary>
    /// Checks run in a fixed order. An empty id from the config means Disabled. No loaded video,
    /// the "NotAvailable" marker or a capped placement each mean NotAvailable. Anything else is
    /// Ready. A config value of "NoPlacement" in any case is swapped for the SDK default placement
    /// before the cap check.
    /// </summary>
    public AdsService.PlacementState GetPlacementState(VideoAdInGame placement)
    {
        string placementId = _placementsConfig.GetPlacementId(placement, true);
        if (string.IsNullOrEmpty(placementId))
            return AdsService.PlacementState.Disabled;

        if (!IronSource.Agent.isRewardedVideoAvailable())
            return AdsService.PlacementState.NotAvailable;

        if (NoPlacement.Equals(placementId, StringComparison.OrdinalIgnoreCase))
            placementId = DefaultPlacementRewardedVideo;

        if (NotAvailablePlacement.Equals(placementId, StringComparison.OrdinalIgnoreCase))
            return AdsService.PlacementState.NotAvailable;

        if (IronSource.Agent.isRewardedVideoPlacementCapped(placementId))
            return AdsService.PlacementState.NotAvailable;

        return AdsService.PlacementState.Ready;
    }

	public void Initialize(PlacementsConfig placementsConfig)
	{
		_placementsConfig = placementsConfig;

		IronSourcePlugin.Initialize(Player.id, null);
		IronSourcePlugin.ActivateAdUnit(IronSourceAdUnits.REWARDED_VIDEO);
		
		// Each handler added here has a matching removal in Deinitialize; calling Initialize twice
		// without it attaches every handler twice.
		IronSourceEvents.onRewardedVideoAdOpenedEvent += OnRewardedVideoAdOpened;
		IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosed;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
		IronSourceEvents.onRewardedVideoAdStartedEvent += OnRewardedVideoAdStarted;
		IronSourceEvents.onRewardedVideoAdEndedEvent += OnRewardedVideoAdEnded;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewarded;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoAdShowFailed;
		IronSourceEvents.onRewardedVideoAdClickedEvent += OnRewardedVideoAdClicked;
	}

	public void Deinitialize()
	{
		IronSourceEvents.onRewardedVideoAdOpenedEvent -= OnRewardedVideoAdOpened;
		IronSourceEvents.onRewardedVideoAdClosedEvent -= OnRewardedVideoAdClosed;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= OnRewardedVideoAvailabilityChanged;
		IronSourceEvents.onRewardedVideoAdStartedEvent -= OnRewardedVideoAdStarted;
		IronSourceEvents.onRewardedVideoAdEndedEvent -= OnRewardedVideoAdEnded;
		IronSourceEvents.onRewardedVideoAdRewardedEvent -= OnRewardedVideoAdRewarded;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent -= OnRewardedVideoAdShowFailed;
		IronSourceEvents.onRewardedVideoAdClickedEvent -= OnRewardedVideoAdClicked;
	}

	public bool IsAdsEnables()
	{
		return true;
	}

	/// <summary>
	/// Availability is checked here and again inside GetPlacementState, so the result equals
	/// GetPlacementState returning Ready.
	/// </summary>
	public bool IsReady(VideoAdInGame placement)
	{
		if (!IronSource.Agent.isRewardedVideoAvailable())
			return false;

		return GetPlacementState(placement) == AdsService.PlacementState.Ready;
	}

	/// <summary>
	/// Audio states captured when an ad opens, so closing it turns back on only the channels that
	/// were on; channels the player had muted stay muted.
	/// </summary>
	private bool _musicInitialState;
	private bool _soundInitialState;

	private void OnRewardedVideoAdClicked(IronSourcePlacement placement)
	{
	}

	private void OnRewardedVideoAdShowFailed(IronSourceError error)
	{
	}

	private void OnRewardedVideoAdOpened()
	{
		MenuContext.CoreGameUI.ShowLoadingSplash(true);
		_soundInitialState = UISoundsController.instance.isSoundEnabled;
		_musicInitialState = MusicController.instance.isMusicEnabled;
		if (_soundInitialState)
			UISoundsController.instance.MuteSound(true);
		if (_musicInitialState)
			MusicController.instance.MuteMusic(true);
	}

	private void OnRewardedVideoAdClosed()
	{
		MenuContext.CoreGameUI.HideLoadingSplash();

		if (_soundInitialState)
			UISoundsController.instance.MuteSound(false);
		if (_musicInitialState)
			MusicController.instance.MuteMusic(false);
		
		// Pairs with the true status message that ShowAd posts before the video starts.
		MailMessenger.AddMessageToInbox(new AdsShowStatusMailMessage(false));
	}

	private void OnRewardedVideoAvailabilityChanged(bool state)
	{
		MailMessenger.AddMessageToInbox(new VideoAdSettingsChangedMailMessage());
	}

	private void OnRewardedVideoAdStarted()
	{
	}

	private void OnRewardedVideoAdEnded()
	{
	}

	private void OnRewardedVideoAdRewarded(IronSourcePlacement obj)
	{
	}

	/// <summary>
	/// Returns the holder through which success or fail is delivered later. Returns null after
	/// invoking fail at once when the placement has no id.
	/// </summary>
	public Game.Core.Holder ShowAd(VideoAdInGame placement, Action success, Action<AdsService.AdsShowResult> fail)
	{
		var holder = new SimpleHolder();

		// Both local handlers remove each other as well as themselves, so whichever of close or
		// show-failed arrives first decides the result and the other is dropped. Closing counts as
		// success whether or not a reward event was seen.
		void OnAdClosed() 
		{
			IronSourceEvents.onRewardedVideoAdClosedEvent -= OnAdClosed;
			IronSourceEvents.onRewardedVideoAdShowFailedEvent -= AdFailedEvent;
			AnalyticsUtils.TrackVideoAdIntegrationFail(AdsMode, placement, AdsService.AdsShowResult.Finished);
			holder.SafeDeliver(() => success.SafeInvoke());
		}

		void AdFailedEvent(IronSourceError error) 
		{
			IronSourceEvents.onRewardedVideoAdClosedEvent -= OnAdClosed;
			IronSourceEvents.onRewardedVideoAdShowFailedEvent -= AdFailedEvent;
			AnalyticsUtils.TrackVideoAdIntegrationFail(AdsMode, placement, AdsService.AdsShowResult.Failed);
			holder.SafeDeliver(() => fail.SafeInvoke(AdsService.AdsShowResult.Failed));
		}

		AnalyticsUtils.TrackVideoAdStartShow(AdsMode, placement);
		string placementId = _placementsConfig.GetPlacementId(placement, true);

		// The default placement, or a config id equal to "NoPlacement" by a case-sensitive
		// comparison, shows the video without a placement name, so the SDK uses its default
		// placement.
		if (placement == default(VideoAdInGame) || NoPlacement.Equals(placementId))
		{
			MailMessenger.AddMessageToInbox(new AdsShowStatusMailMessage(true));
			IronSourceEvents.onRewardedVideoAdClosedEvent += OnAdClosed;
			IronSourceEvents.onRewardedVideoAdShowFailedEvent += AdFailedEvent;
			IronSource.Agent.showRewardedVideo();
			return holder;
		}
		if (!string.IsNullOrEmpty(placementId))
		{
			MailMessenger.AddMessageToInbox(new AdsShowStatusMailMessage(true));
			IronSourceEvents.onRewardedVideoAdClosedEvent += OnAdClosed;
			IronSourceEvents.onRewardedVideoAdShowFailedEvent += AdFailedEvent;
			IronSource.Agent.showRewardedVideo(placementId);
			return holder;
		}
		// No id for this placement: nothing was subscribed, so the holder is released and failure
		// is reported synchronously.
		holder.SafeRelease();
		fail.SafeInvoke(AdsService.AdsShowResult.Failed);
		return null;
	}

	public string GetAdsStatus()
	{
		// validateIntegration writes its report to the device log; only the availability flag goes
		// into the returned string.
		IronSource.Agent.validateIntegration();

		return string.Format("isRewardedVideoAvailable: {0}. validateIntegration() has also been invoked. See logs (use logcat for Android) for more details", IronSource.Agent.isRewardedVideoAvailable());
	}
}
