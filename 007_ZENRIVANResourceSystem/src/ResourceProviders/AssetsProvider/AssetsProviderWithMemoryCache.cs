/*
 * Adds an AssetMemoryCacheBase, which derived classes set, to the asset provider and exposes
 * synchronous lookups of assets that are already loaded. GetAsset registers the caller as a
 * referrer on the cached entry before casting, and Dispose clears the cache when one has been set.
 */
using System;
using System.Linq;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
    /// <summary>
    /// Реализует создание запросов и доставку ассетов в память
    /// </summary>
    public abstract class AssetsProviderWithMemoryCache : AssetsProvider, IDisposable
    {
    
        public AssetMemoryCacheBase AssetMemoryCache { get; protected set; }

        public int MaxAssetsLoadingsCount
        {
	        get { return AssetMemoryCache.MaxActiveLoadings; }
	        set { AssetMemoryCache.MaxActiveLoadings = value; }
        }

        #region Public methods

        public virtual bool IsInMemory(string assetKey)
        {
            return AssetMemoryCache.Contains(assetKey);
        }

        public virtual TAssetType GetAsset<TAssetType>(string assetKey, IReferrer referrer)
            where TAssetType : class
        {
            if (!IsInMemory(assetKey))
                throw new Exception(string.Format("Asset '{0}' is not in memory", assetKey));

            // The reference is recorded with an empty request key, so releasing it later needs a
            // ReferenceInfo with the same referrer and an empty key.
            var asset = AssetMemoryCache.GetAsset(assetKey, new ReferenceInfo(referrer, string.Empty));
            return LoadAssetRequest<TAssetType>.CastAsset(assetKey, asset);
        }

        public virtual void Dispose()
        {
            if (AssetMemoryCache != null)
                AssetMemoryCache.Dispose();
        }

        #endregion

    }


}
