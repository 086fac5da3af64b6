/*
 * Keeps a priority-ordered queue of asset loading requests and a map from asset key to the request
 * still in flight, so one asset key has at most one pending request. Requests are added to both
 * structures together, sorted lazily when taken out, and handed to an IAssetsLoader while fewer
 * than MaxActiveLoadings loads are counted as running. The LoadingQueue list serves as the lock
 * for the queue, the map and the counter, while CachedAssets is locked on its own.
 */
using System;
using System.Collections.Generic;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
    public class AssetMemoryCache<TRequest> : AssetMemoryCacheBase, IDisposable where TRequest : LoadAssetToMemoryRequest
    {
        // Key - asset key, value - loading request
        protected readonly Dictionary<string, TRequest> LoadingMap;
        
        // The queue of loading requests sorted by priority
        protected readonly List<TRequest> LoadingQueue;
        
        // Asset loader
        protected IAssetsLoader<TRequest> AssetsLoader;
        
        // Count of loadings in progress
        protected int ActiveLoadings;
        
        // Set when a request is enqueued, so the queue is sorted only on the next dequeue
        private bool _requireSorting;
        
        public AssetMemoryCache(IAssetsLoader<TRequest> assetsLoader, int maxActiveLoadings)
        {
            AssetsLoader = assetsLoader;
            CachedAssets = new Dictionary<string, CachedAssetInfo>();
            LoadingMap = new Dictionary<string, TRequest>();
            LoadingQueue = new List<TRequest>();
            MaxActiveLoadings = maxActiveLoadings;
        }
        
        public bool IsInUse(string assetKey)
        {
            if (assetKey == null)
            {
                throw new ArgumentNullException(nameof(assetKey));
            }
            
            // Keys are lowercased here, as in BundlesAssetMemoryCache.LoadAssets, so lookups
            // ignore case.
            assetKey = assetKey.ToLower();
            // The locks are nested in the order CachedAssets then LoadingQueue; code that nests
            // them the other way round could deadlock with this method.
            lock (CachedAssets)
            lock (LoadingQueue)
            {
                return CachedAssets.ContainsKey(assetKey) || LoadingMap.ContainsKey(assetKey);
            }
        }

        protected virtual void ProcessQueue()
        {
            lock (LoadingQueue)
            {
                // When the limit is reached the request stays queued for a later call.
                if (ActiveLoadings >= MaxActiveLoadings)
                {
                    return;
                }
                
                var assetToLoad = DequeueLoadingRequest();
                if (assetToLoad == null)
                {
                    return;
                }
                
                ActiveLoadings++;
                
                AssetsLoader.ProcessRequest(assetToLoad);
            }
        }

        protected virtual void EnqueueLoadingRequest(TRequest request)
        {
            // Dictionary.Add throws ArgumentException for a key already mapped, so the caller in
            // BundlesAssetMemoryCache checks LoadingMap first; this method takes no lock, and that
            // caller already holds the LoadingQueue lock.
            LoadingMap.Add(request.AssetKey, request);
            LoadingQueue.Add(request);
            request.LoadComplete += response =>
            {
                lock (LoadingQueue)
                {
                    LoadingMap.Remove(request.AssetKey);
                }
            };

            _requireSorting = true;
        }
        
        protected virtual TRequest DequeueLoadingRequest()
        {
            lock (LoadingQueue)
            {
                if (LoadingQueue.Count == 0)
                {
                    return null;
                }

                if (_requireSorting)
                {
                    // Sorting ascending by Priority puts the smallest Priority value at index 0;
                    // List.Sort is unstable, so requests of equal priority may not keep their
                    // enqueue order.
                    LoadingQueue.Sort(CompareAssetLoadingRequests);
                    _requireSorting = false;
                }

                var request = LoadingQueue[0];
                LoadingQueue.RemoveAt(0);

                return request;
            }
        }
        
        private static int CompareAssetLoadingRequests(TRequest request1, TRequest request2)
        {
            return request1.Priority.CompareTo(request2.Priority);
        }

        protected override void ReleaseUnmanagedResources()
        {
            base.ReleaseUnmanagedResources();
            
            lock (LoadingQueue)
            {
                // Queued requests are dropped here without being completed.
                LoadingMap.Clear();
                LoadingQueue.Clear();
            }
        }
    }
}
