/*
 * Shortcut extension methods that fetch the ResourceFolderResourceProvider bound to a
 * ResourceSystem and forward asset loading and unloading to it. They throw when that provider is
 * not bound.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using System.Collections.Generic;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ResourceFolderResourceProvider
{
    public static class ResourceFolderResourceProviderExtensions
    {
        /// <summary>
        /// Takes onProgress before onResponse, the reverse of the provider's order. It forwards no
        /// forced reference info or load mode, so those keep their defaults.
        /// </summary>
        public static LoadAssetRequest<TAssetType> LoadAsset<TAssetType>(
            this ResourceSystem resourceSystem, string assetKey, IReferrer referrer,
            OnProgress onProgress,
            OnResponse<TAssetType> onResponse,
            RequestPriority priority = RequestPriority.Medium) where TAssetType : class
        {
            return resourceSystem.GetResourceProvider<ResourceFolderResourceProvider>()
                .LoadAsset(assetKey, referrer, onResponse, onProgress, priority);
        }

        /// <summary>
        /// Uses the same argument order as LoadAsset; the single onResponse fires once all keys
        /// have finished.
        /// </summary>
        public static List<LoadAssetRequest<TAssetType>> LoadAssets<TAssetType>(this ResourceSystem resourceSystem,
                                                                           List<string> assetKeys, IReferrer referrer,
                                                                           OnProgress onProgress, OnResponse onResponse,
                                                                           RequestPriority priority = RequestPriority.
                                                                               Medium) where TAssetType : class
        {
            return resourceSystem.GetResourceProvider<ResourceFolderResourceProvider>()
                .LoadAssets<TAssetType>(assetKeys, referrer, onResponse, onProgress, priority);
        }

        /// <summary>
        /// Unloads unused assets of this provider only and leaves other bound providers alone.
        /// </summary>
        public static void UnloadUnused(this ResourceSystem resourceSystem)
        {
            resourceSystem.GetResourceProvider<ResourceFolderResourceProvider>().UnloadUnused();

        }
    }
}
