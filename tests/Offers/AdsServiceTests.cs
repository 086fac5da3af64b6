using System;
using Game.Core;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// Rewarded videos in the game started as example/ does: the IronSource stand-in has no
	/// video, so no place is ready and showing one fails.
	/// </summary>
	[Collection("Network")]
	public class AdsServiceTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void ARewardedVideoIsNotThereAndShowingItFails()
		{
			var ads = PlayerContext.AdsService;
			AdsService.AdsShowResult? result = null;
			var watched = false;

			var holder = ads.ShowAd(VideoAdInGame.UpgradePopupProgress, () => watched = true, r => result = r);

			Assert.Equal(AdsService.PlacementState.NotAvailable, ads.GetPlacementState(VideoAdInGame.UpgradePopupProgress));
			Assert.Equal(AdsService.PlacementState.Disabled, ads.GetPlacementState(VideoAdInGame.None));
			Assert.Null(holder);
			Assert.Equal(AdsService.AdsShowResult.Failed, result);
			Assert.False(watched);
		}
	}
}
