using System;
using Game.Core;
using UnityEngine;

/// <summary>
/// Rewarded videos (PlayerContext.AdsService): which places may show one now, and showing it,
/// through the ads network's provider, which starts once the player is loaded (it knows the
/// player by id).
/// </summary>
public class AdsService : Service
{
	public enum PlacementState
	{
		Disabled,
		NotAvailable,
		Ready
	}

	public enum AdsShowResult
	{
		Finished,
		Failed
	}

	private readonly IAdsServiceProvider _provider;
	private bool _initialized;

	public AdsService() : this(new AdsProviderIronSource())
	{
	}

	public AdsService(IAdsServiceProvider provider)
	{
		_provider = provider;
	}

	public override void Begin()
	{
		Player.playerLoadedEvent += InitializeProvider;
		if (Player.isLoaded)
		{
			InitializeProvider();
		}
	}

	public override void End()
	{
		Player.playerLoadedEvent -= InitializeProvider;
		if (_initialized)
		{
			_provider.Deinitialize();
			_initialized = false;
		}
	}

	/// <summary>
	/// Disabled before the provider starts.
	/// </summary>
	public PlacementState GetPlacementState(VideoAdInGame placement)
	{
		return _initialized && _provider.IsAdsEnables() ? _provider.GetPlacementState(placement) : PlacementState.Disabled;
	}

	public bool IsReady(VideoAdInGame placement)
	{
		return GetPlacementState(placement) == PlacementState.Ready;
	}

	/// <summary>
	/// Shows a rewarded video: success once it was watched, fail otherwise (at once when the
	/// place is not ready: then the holder is null).
	/// </summary>
	public Holder ShowAd(VideoAdInGame placement, Action success, Action<AdsShowResult> fail)
	{
		if (!IsReady(placement))
		{
			Debug.LogWarningFormat("[AdsService] no rewarded video for {0}", placement);
			if (fail != null)
			{
				fail(AdsShowResult.Failed);
			}
			return null;
		}
		return _provider.ShowAd(placement, success, fail);
	}

	private void InitializeProvider()
	{
		if (_initialized)
		{
			return;
		}
		_provider.Initialize(PlacementsConfig.Load());
		_initialized = true;
	}
}
