/*
 * A memory-cache load request that also carries the path handed to Resources.LoadAsync, set once
 * in the constructor together with the key and priority.
 */
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ResourceFolderResourceProvider
{
    public class LoadAssetFromResourcesRequest : LoadAssetToMemoryRequest
    {
        public string AssetPath { get; private set; }

        public LoadAssetFromResourcesRequest(string assetKey, string assetPath, RequestPriority priority)
            : base(assetKey, priority)
        {
            AssetPath = assetPath;
        }
    }
}
