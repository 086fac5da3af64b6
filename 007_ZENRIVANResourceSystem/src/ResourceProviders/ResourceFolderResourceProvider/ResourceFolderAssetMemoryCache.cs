/*
 * Caches Unity objects loaded from the Resources folder and acts as its own loader. LoadAsset
 * answers at once from the cache when the key is there. Otherwise it queues a request, or joins
 * one already queued for the same key, and calls ProcessQueue, which starts a coroutine through
 * CoroutineManager. That coroutine drains the shared queue with Resources.LoadAsync, reports
 * progress each frame and completes each request. The request's LoadComplete handlers then add the
 * object to the cache and answer each caller. LoadingQueue serves as the lock for enqueueing, for
 * the capacity check and around completing requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using UnityDebug = UnityEngine.Debug;
using UnityObject = UnityEngine.Object;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ResourceFolderResourceProvider
{
    public class ResourceFolderAssetMemoryCache : 
        AssetMemoryCache<LoadAssetFromResourcesRequest>, 
        IAssetsLoader<LoadAssetFromResourcesRequest>
    {
        /// <summary>
        /// The base gets null as its loader because C# does not allow this in a base-constructor
        /// argument; the instance sets itself as loader right after.
        /// </summary>
        public ResourceFolderAssetMemoryCache(int maxActiveLoadings)
            : base(null, maxActiveLoadings)
        {
            AssetsLoader = this;
        }
        
        public void LoadAsset(string assetKey, string assetPath, ReferenceInfo referenceInfo, OnProgress onProgress,
                              OnResponse<UnityObject> onResponse, RequestPriority priority = RequestPriority.Medium)
        {
            if (referenceInfo == null)
                throw new ArgumentNullException("referenceInfo");

            // The builder and the handler below are created anew for each call, so each caller's
            // error text and response stay separate even when callers share one queued request.
            var errorStringBuilder = new StringBuilder();
            Action<ObjectResponse<UnityObject>> onLoadCompleteInternalAction =
                (response) =>
                {
                    var asset = response.Object;
                    // On success the object goes to AddAsset with this caller's reference info. A
                    // cache hit is routed through the same handler, so it also passes through
                    // AddAsset.
                    if (response.HasErrors)
                        errorStringBuilder.AppendLine(string.Format("Can't load asset '{0}': {1}",
                            assetKey, response.Error.Message));
                    else
                        AddAsset(assetKey, asset, referenceInfo);

                    if (errorStringBuilder.Length == 0)
                        onResponse.Call(response.Object);
                    else
                        onResponse.Call(new Exception(errorStringBuilder.ToString()));
                };
            CachedAssetInfo cachedAsset = null;
            lock (CachedAssets)
                CachedAssets.TryGetValue(assetKey, out cachedAsset);

            if (cachedAsset != null)
            {
                // A hit answers synchronously on the calling thread without queueing anything.
                onLoadCompleteInternalAction(new ObjectResponse<UnityObject>(cachedAsset.Asset));
                return;
            }

            lock (LoadingQueue)
            {
                LoadAssetFromResourcesRequest loadAssetRequest;
                // Only one queued request exists per key: a second caller for a key that is still
                // loading adds its handlers to that request instead of enqueueing another.
                if (!LoadingMap.TryGetValue(assetKey, out loadAssetRequest))
                {
                    loadAssetRequest = new LoadAssetFromResourcesRequest(assetKey, assetPath, priority);
                    EnqueueLoadingRequest(loadAssetRequest);
                }
                // The latest caller's priority overwrites the earlier one, whether it is higher or
                // lower.
                loadAssetRequest.Priority = priority;
                loadAssetRequest.ProgressChanged += onProgress;
                loadAssetRequest.LoadComplete += onLoadCompleteInternalAction;
            }
            ProcessQueue();
        }

        protected override void ProcessQueue()
        {
            lock (LoadingQueue)
            {
                // Starts nothing once the active count has reached the limit; queued items then
                // wait for a running coroutine or a later call.
                if (ActiveLoadings >= MaxActiveLoadings)
                    return;

                SingletonBehavior<CoroutineManager>.Instance.StartCoroutineInMainThread(LoadQueuedAssetsCoroutine());
            }
        }

        /// <summary>
        /// Throws on any call; requests of this cache are loaded by LoadQueuedAssetsCoroutine
        /// instead.
        /// </summary>
        public void ProcessRequest(LoadAssetFromResourcesRequest request)
        {
            throw new NotSupportedException();
        }

        private IEnumerator LoadQueuedAssetsCoroutine()
        {
            LoadAssetFromResourcesRequest queuedItem;
            // Runs until the queue yields null, so one coroutine can load many items. Several
            // coroutines started by separate ProcessQueue calls take items from the same queue.
            while ((queuedItem = DequeueLoadingRequest()) != null)
            {
                var assetKey = queuedItem.AssetKey;
                var assetPath = queuedItem.AssetPath;
                UnityEngine.ResourceRequest loadRequest;
                try
                {
                    loadRequest = UnityEngine.Resources.LoadAsync<UnityObject>(assetPath);
                }
                catch (Exception exception)
                {
                    // If LoadAsync throws, the request is failed with that exception and the loop
                    // moves on to the next item.
                    lock (LoadingQueue)
                    {
                        queuedItem.OnLoadComplete(new ObjectResponse<UnityObject>(exception));
                        continue;
                    }
                }

                // Progress is reported once per frame while Unity loads; an item that is already
                // done at the first check reports no progress.
                while (!loadRequest.isDone)
                {
                    queuedItem.OnProgressChanged(loadRequest.progress);
                    yield return null;
                }

                var asset = loadRequest.asset;

                lock (LoadingQueue)
                {
                    // Resources.LoadAsync gives a null asset when nothing is found at the path, so
                    // that case becomes an error naming both the key and the path.
                    if (asset == null)
                    {
                        var exception =
                            new Exception(string.Format("'{0}' can't be loaded from resources '{1}'.",
                                assetKey, assetPath));

                        queuedItem.OnLoadComplete(new ObjectResponse<UnityObject>(exception));
                    }
                    else
                        queuedItem.OnLoadComplete(new ObjectResponse<UnityObject>(asset));
                }
                // Waits one frame before taking the next item.
                yield return null;
            }
        }
    }
}
