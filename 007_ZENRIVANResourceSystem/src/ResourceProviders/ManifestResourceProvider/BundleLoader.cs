/*
 * Loads AssetBundles through a ResourceLoader and keeps every successfully loaded bundle in a
 * cache keyed by its BundleInfo until it is unloaded. LoadBundles answers cached bundles at once
 * and requests the rest, averaging per-bundle progress and calling onResponse once every requested
 * bundle has reported, with the full map or one combined error. UnloadBundle removes a bundle from
 * the cache and unloads it with its loaded objects; Dispose disposes the ResourceLoader and then
 * unloads everything still cached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider
{
    internal class BundleLoader : System.IDisposable
    {
        private readonly ResourceLoader _resourceLoader;
        /// <summary>
        /// Only successful loads are stored, so a failed bundle is requested again on the next
        /// call.
        /// </summary>
        private readonly Dictionary<BundleInfo, AssetBundle> _bundles; // Bundle info - loaded bundle

        public BundleLoader(ResourceLoader resourceLoader)
        {
            _resourceLoader = resourceLoader;
            _bundles = new Dictionary<BundleInfo, AssetBundle>();
        }

        public void LoadBundles(List<BundleInfo> bundleInfos, LoadMode loadMode, OnProgress onProgress, OnResponse<Dictionary<BundleInfo, AssetBundle>> onResponse)
        {
            // With an empty list nothing is requested and neither callback runs.
            var bundlesCount = bundleInfos.Count;
            var errorStringBuilder = new StringBuilder();
            var bundlesProgress = new float[bundlesCount];
            var loadedBundles = new Dictionary<BundleInfo, AssetBundle>();
            
            var onBundleLoadProgress = new System.Action<int, float>((index, bundleProgress) =>
            {
                var totalProgress = 0f;

                // Progress is the mean over all bundles by list position; two bundles, one at 0.4
                // and the other not yet reported, give (0.4 + 0) / 2 = 0.2.
                bundlesProgress[index] = bundleProgress;
                for (var i = 0; i < bundlesCount; i++)
                {
                    totalProgress += bundlesProgress[i];
                }
                totalProgress /= bundlesCount;
                
                onProgress(totalProgress);
            });
            
            var onBundleLoaded = new System.Action<int, ObjectResponse<AssetBundle>>((index, bundleResponse) =>
            {
                lock (loadedBundles)
                {
                    var bundleInfo = bundleInfos[index];
                    
                    // Failed bundles are recorded too so the count reaches bundlesCount; Add
                    // throws if the same BundleInfo appears twice in the list.
                    loadedBundles.Add(bundleInfo, bundleResponse.Object);

                    if (bundleResponse.HasErrors)
                    {
                        errorStringBuilder.AppendLine($"Can't load bundle '{bundleInfo.Name}': {bundleResponse.Error.Message}");
                    }
                    
                    // The response fires on the final report only: the map on full success,
                    // otherwise one exception with a line for every failure.
                    if (loadedBundles.Count == bundlesCount)
                    {
                        if (errorStringBuilder.Length == 0)
                        {
                            onResponse.Call(loadedBundles);
                        }
                        else
                        {
                            onResponse.Call(new System.Exception(errorStringBuilder.ToString()));
                        }
                    }
                }
            });
            
            lock (_bundles)
            {
                for (var i = 0; i < bundlesCount; i++)
                {
                    // The index is copied into a local because the for loop variable is shared by
                    // all closures, and each callback must keep its own position.
                    var assetInfoIndex = i;
                    var bundleInfo = bundleInfos[assetInfoIndex];

                    // A cached bundle is reported as loaded at once, while the lock on _bundles is
                    // held.
                    if (_bundles.ContainsKey(bundleInfo))
                    {
                        onBundleLoaded(assetInfoIndex, new ObjectResponse<AssetBundle>(_bundles[bundleInfo]));
                    }
                    else
                    {
                        _resourceLoader.LoadBundle(bundleInfo, loadMode, bundleProgress => { onBundleLoadProgress(assetInfoIndex, bundleProgress); },
                                                       bundleResponse =>
                                                       {
                                                           // The cache is updated under the same lock before
                                                           // the result is counted, so a later LoadBundles call
                                                           // finds the bundle.
                                                           lock (_bundles)
                                                           {
                                                               if (bundleResponse.Success)
                                                               {
                                                                   _bundles[bundleInfo] = bundleResponse.Object;
                                                               }

                                                               onBundleLoaded(assetInfoIndex, bundleResponse);
                                                           }
                                                       });
                    }
                }
            }
        }
        
        public void UnloadBundles(List<BundleInfo> bundleInfos)
        {
            var bundlesCount = bundleInfos.Count;
            
            for (var i = 0; i < bundlesCount; i++)
            {
                var bundleInfo = bundleInfos[i];
                UnloadBundle(bundleInfo);
            }
        }
        
        public void UnloadBundle(BundleInfo bundleInfo)
        {
            lock (_bundles)
            {
                // A bundle not in the cache is ignored.
                if (!_bundles.TryGetValue(bundleInfo, out var bundle))
                {
                    return;
                }
                
                // Unload(true) also destroys objects already loaded from the bundle, so assets
                // taken from it stop being usable.
                bundle.Unload(unloadAllLoadedObjects: true);
                _bundles.Remove(bundleInfo);
            }
        }

        public void Dispose()
        {
            _resourceLoader?.Dispose();
            // The keys are copied first because UnloadBundle removes entries from _bundles, which
            // would otherwise change during enumeration.
            var bundleInfos = _bundles.Keys.ToList();
            UnloadBundles(bundleInfos);
        }
    }
}
