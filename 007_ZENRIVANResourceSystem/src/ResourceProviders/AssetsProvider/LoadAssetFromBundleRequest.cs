/*
 * Memory-load request that also carries the AssetBundle to load the asset from; the key and
 * priority go to the base request.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class LoadAssetFromBundleRequest : LoadAssetToMemoryRequest
	{
		public AssetBundle AssetBundle { get; private set; }

		public LoadAssetFromBundleRequest(string assetKey, AssetBundle assetBundle, RequestPriority priority)
			: base(assetKey, priority)
		{
			AssetBundle = assetBundle;
		}
	}
}
