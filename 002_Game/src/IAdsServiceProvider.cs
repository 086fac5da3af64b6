using System;

/// <summary>
/// An ads network behind AdsService: its rewarded-video placements and their showing.
/// </summary>
public interface IAdsServiceProvider
{
	void Initialize(PlacementsConfig placementsConfig);

	void Deinitialize();

	bool IsAdsEnables();

	bool IsReady(VideoAdInGame placement);

	AdsService.PlacementState GetPlacementState(VideoAdInGame placement);

	/// <summary>
	/// Shows a rewarded video; success or fail comes once through the returned holder (null when
	/// it failed at once).
	/// </summary>
	Game.Core.Holder ShowAd(VideoAdInGame placement, Action success, Action<AdsService.AdsShowResult> fail);

	string GetAdsStatus();
}
