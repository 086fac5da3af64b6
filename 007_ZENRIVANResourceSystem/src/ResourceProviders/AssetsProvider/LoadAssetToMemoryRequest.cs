/*
 * Loading task for one asset key. Its Priority is a plain property here and raises no event when
 * changed, unlike ResourceRequest.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class LoadAssetToMemoryRequest : LoadingRequest<Object>
	{
		public string AssetKey { get; private set; }
		public RequestPriority Priority { get; set; }

		public LoadAssetToMemoryRequest(string assetKey, RequestPriority priority)
		{
			AssetKey = assetKey;
			Priority = priority;
		}

	}
}
