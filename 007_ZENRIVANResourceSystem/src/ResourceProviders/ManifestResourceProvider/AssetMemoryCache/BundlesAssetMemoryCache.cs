/*
 * Loads assets out of already loaded AssetBundles into the shared memory cache, acting as its own
 * loader. LoadAssets answers cached keys at once, joins or creates one queued request per missing
 * key, and collects every per-asset result before calling onResponse once, with all assets or with
 * one combined error. The overridden ProcessQueue starts a main-thread coroutine that drains the
 * queue in priority order, polling each Unity load for progress and then completing the request,
 * which removes it from LoadingMap and fires the callbacks LoadAssets attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.AssetMemoryCache
{
    public class BundlesAssetMemoryCache : AssetMemoryCache<LoadAssetFromBundleRequest>, IAssetsLoader<LoadAssetFromBundleRequest>
    {
        /// <summary>
        /// A base constructor call cannot pass this, so the base gets null and the field is set to
        /// this right after.
        /// </summary>
        public BundlesAssetMemoryCache(int maxActiveLoadings) : base(null, maxActiveLoadings)
        {
            AssetsLoader = this;
        }
        
        public void LoadAssets(Dictionary<string, AssetBundle> assetsToLoad, ReferenceInfo referenceInfo, OnProgress onProgress, OnResponse<Dictionary<string, Object>> onResponse, RequestPriority priority = RequestPriority.Medium)
        {
            // An empty dictionary is rejected too, since no per-asset callback would run and
            // onResponse would never be called.
            if (assetsToLoad == null || assetsToLoad.Count == 0)
            {
                throw new ArgumentNullException(nameof(assetsToLoad));
            }

            if (referenceInfo == null)
            {
                throw new ArgumentNullException(nameof(referenceInfo));
            }
            
            var errorStringBuilder = new StringBuilder();
            var loadedAssets = new Dictionary<string, Object>();
            var assetsToLoadCount = assetsToLoad.Count;
            var assetsProgress = new Dictionary<string, float>();
            
            var onAssetProgress = new Action<string, float>(
                (assetKey, progress) =>
                {
                    assetsProgress[assetKey] = progress;
                    // Total progress is the mean over all requested assets, with unreported ones
                    // counting as 0; for four assets with one at 0.5 and one finished it is (0.5 +
                    // 1) / 4 = 0.375.
                    var totalProgress = assetsProgress.Sum(pair => pair.Value) / assetsToLoadCount;
                    
                    onProgress(totalProgress);
                }
            );
            
            var onAssetLoaded = new Action<string, ObjectResponse<Object>>(
                (assetKey, response) =>
                {
                    // A finished asset counts as fully progressed whether it failed or not.
                    onAssetProgress(assetKey, 1);
                    var asset = response.Object;
                
                    if (response.HasErrors)
                    {
                        errorStringBuilder.AppendLine($"Can't load asset '{assetKey}': {response.Error.Message}");
                    }
                    else
                    {
                        AddAsset(assetKey, asset, referenceInfo);
                    }

                    // Failed assets are recorded too, so the count below still reaches the total
                    // and the response fires once.
                    loadedAssets.Add(assetKey, asset);

                    // Only the last result triggers onResponse: the asset map on full success,
                    // otherwise one exception whose message holds a line for every failure.
                    if (loadedAssets.Count == assetsToLoadCount)
                    {
                        if (errorStringBuilder.Length == 0)
                        {
                            onResponse.Call(loadedAssets);
                        }
                        else
                        {
                            onResponse.Call(new Exception(errorStringBuilder.ToString()));
                        }
                    }
                }
            );
            
            foreach (var assetToLoad in assetsToLoad)
            {
                // The lowercased key is used for the cache, the loading map, the bundle lookup and
                // the callbacks, so keys differing only in case refer to one asset.
                var assetKey = assetToLoad.Key.ToLower();
                CachedAssetInfo cachedAssetInfo = null;

                lock (CachedAssets)
                {
                    CachedAssets.TryGetValue(assetKey, out cachedAssetInfo);
                }
                
                // A cache hit completes synchronously, so onResponse can run before LoadAssets
                // returns.
                if (cachedAssetInfo != null)
                {
                    onAssetLoaded(assetKey, new ObjectResponse<Object>(cachedAssetInfo.Asset));
                }
                else
                {
                    lock (LoadingQueue)
                    {
                        // An asset already queued or loading is joined rather than requested
                        // twice; the new callbacks are added to the existing request.
                        if (!LoadingMap.TryGetValue(assetKey, out var loadingRequest))
                        {
                            var assetBundle = assetToLoad.Value;
                            loadingRequest = new LoadAssetFromBundleRequest(assetKey, assetBundle, priority);
                            
                            EnqueueLoadingRequest(loadingRequest);
                        }

                        // The latest caller's priority replaces the request's, also for a request
                        // already waiting in the queue.
                        loadingRequest.Priority = priority;
                        
                        loadingRequest.ProgressChanged         += progress => onAssetProgress(assetKey, progress);
                        loadingRequest.LoadComplete            += response => onAssetLoaded(assetKey, response);
                    }

                    ProcessQueue();
                }
            }
        }

        protected override void ProcessQueue()
        {
            lock (LoadingQueue)
            {
                var maxActiveLoadings = MaxActiveLoadings;
                
                if (ActiveLoadings >= maxActiveLoadings)
                {
                    return;
                }

                // Nothing is dequeued here and ActiveLoadings is not changed; each call starts a
                // new coroutine on the main thread, and several running coroutines share the
                // queue, each request being taken out once under the lock.
                SingletonBehavior<CoroutineManager>.Instance.StartCoroutineInMainThread(LoadQueuedAssetsCoroutine());
            }
        }
        
        private System.Collections.IEnumerator LoadQueuedAssetsCoroutine()
        {
            // The loop ends when the queue is empty, because the pattern test fails on the null
            // that DequeueLoadingRequest then returns.
            while (DequeueLoadingRequest() is LoadAssetFromBundleRequest queuedItem)
            {
                var assetKey = queuedItem.AssetKey;
                var assetBundle = queuedItem.AssetBundle;
                AssetBundleRequest loadRequest;
                
                try
                {
                    // If starting the load throws, the request is completed with that exception
                    // and the coroutine goes on with the next request.
                    loadRequest = assetBundle.LoadAssetAsync(assetKey);
                }
                catch (Exception e)
                {
                    lock (LoadingQueue)
                    {
                        queuedItem.OnLoadComplete(new ObjectResponse<Object>(e));
                    }
                    continue;
                }
                    
                // Progress is reported once per frame until Unity marks the load done.
                while (!loadRequest.isDone)
                {
                    queuedItem.OnProgressChanged(loadRequest.progress);
                    yield return null;
                }
                
                var asset = loadRequest.asset;
                // Completion runs under the LoadingQueue lock; the base handler takes that lock
                // again, which C# lock allows on the same thread.
                lock (LoadingQueue)
                {
                    // A null asset after the load has finished is turned into an error naming the
                    // key and the bundle.
                    if (asset == null)
                    {
                        var exception = new Exception($"'{assetKey}' can't be loaded from bundle '{assetBundle.name}'.");
                        queuedItem.OnLoadComplete(new ObjectResponse<Object>(exception));
                    }
                    else
                    {
                        queuedItem.OnLoadComplete(new ObjectResponse<Object>(asset));
                    }
                }
                    
                // Waiting one frame before the next request spreads the loads over frames.
                yield return null;
            } 
        }

        public void ProcessRequest(LoadAssetFromBundleRequest request)
        {
            // Loading is driven by the overridden ProcessQueue, which never calls this method.
            throw new NotSupportedException();
        }
    }
}
