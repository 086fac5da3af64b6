/*
 * Serves assets from Unity's Resources folder by key, using a manifest that maps lower-cased keys
 * to Resources paths. LoadAsset validates the key and answers at once from
 * ResourceFolderAssetMemoryCache when the asset is there. Otherwise it queues a request in
 * ResourceSystem, whose worker later runs ProcessAction; that looks up the path and hands the load
 * to the cache. LoadAssets builds one such request per key and combines their progress and
 * outcome, while scenes go to SceneManager through the same request queue. Initialize must be
 * called with a manifest before any asset call, or CheckManifest throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using UnityEngine;
using SceneManager = ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider.SceneManager;
using UnityObject = UnityEngine.Object;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ResourceFolderResourceProvider
{
    public class ResourceFolderResourceProvider : AssetsProviderWithMemoryCache
    {
        public ResourceFolderManifest Manifest { get; private set; }
        public ResourceFolderAssetMemoryCache AssetMemoryCache { get; private set; }

        public ResourceFolderResourceProvider(int maxAssetsLoadingsCount = 20)
        {
            // The cache is stored twice: in this class's property, which hides the base one and
            // exposes the concrete type, and in the base property, so base members use the same
            // instance.
            AssetMemoryCache = new ResourceFolderAssetMemoryCache(maxAssetsLoadingsCount);
            base.AssetMemoryCache = AssetMemoryCache;
        }

        /// <summary>
        /// Replaces any earlier manifest. Queued requests read the new one when they run, because
        /// the path is looked up only at load time.
        /// </summary>
        public void Initialize(ResourceFolderManifest manifest)
        {
            Manifest = manifest;
        }
        
        public override LoadAssetRequest<TAssetType> LoadAsset<TAssetType>(string assetKey, IReferrer referrer,
                                                                           OnResponse<TAssetType> onResponse,
                                                                           OnProgress onProgress = null,
                                                                           RequestPriority priority = RequestPriority.Medium,
                                                                           ReferenceInfo forceReferenceInfo = null,
                                                                           LoadMode loadMode = LoadMode.Default)
        {
            CheckManifest();
            CheckAssetKey(assetKey);
            // Keys are lower-cased after validation, so 'UI/Button' and 'ui/button' share one
            // cache entry and one manifest lookup. This means manifest keys must be stored
            // lower-case.
            assetKey = assetKey.ToLower();
            // A forced reference info wins over the passed referrer, and its referrer is the one
            // checked for null or disposal.
            if (forceReferenceInfo != null)
                referrer = forceReferenceInfo.Referrer;
            if (referrer == null || referrer.IsDisposed())
                throw new ArgumentNullException("referrer");
            // Wraps the caller's handler so it runs through CoroutineManager.Dispatch. An
            // exception it throws is logged with the key instead of reaching the loader.
            OnResponse<TAssetType> responseAction =
                (response) => CoroutineManager.Instance.Dispatch(() =>
                                                                 {
                try { onResponse(response); }
                catch (Exception exception)
                {
                    Debug.LogError(string.Format("Error in response handler for requested asset '{0}' : {1}\n{2}",
                            assetKey, exception.Message, exception.StackTrace));
                }
            });
            // Without a forced one, a new reference info ties this referrer to the lower-cased
            // key.
            var refInfo = forceReferenceInfo ?? new ReferenceInfo(referrer, assetKey);
            // A missing progress handler becomes ProgressDummy, so later code can call it without
            // a null check.
            var request = new LoadAssetRequest<TAssetType>(assetKey, refInfo, responseAction,
                                                                                  onProgress ?? ProgressDummy, priority,
                                                                                  GetRequestLoadMode(loadMode));
            // ResourceSystem's worker later runs ProcessAction, which goes to the private
            // LoadAsset below.
            request.ProcessAction = () => LoadAsset(request);
            // On a cache hit the request completes here, before it is returned, and never enters
            // the ResourceSystem queue; GetAsset receives this reference info and true.
            if (AssetMemoryCache.Contains(assetKey))
            {
                var asset = AssetMemoryCache.GetAsset(assetKey, refInfo, true);
                request.Complete(asset);
            }
            else
                ResourceSystem.AddRequest(request);
            return request;
        }

        public override List<LoadAssetRequest<TAssetType>> LoadAssets<TAssetType>(List<string> assetKeys, IReferrer referrer,
                                                                                  OnResponse onResponse,
                                                                                  OnProgress onProgress = null,
                                                                                  RequestPriority priority = RequestPriority.Medium,
                                                                                  ReferenceInfo forceReferenceInfo = null,
                                                                                  LoadMode loadMode = LoadMode.Default)
        {
            CheckManifest();
            // All keys are checked before any load starts, so a single missing key fails the whole
            // call without creating any request.
            CheckAssetKeys(assetKeys);
            var assetsCount = assetKeys.Count;
            var result = new List<LoadAssetRequest<TAssetType>>(assetsCount);
            var loadedAssets = new List<string>(assetsCount);
            var assetsProgress = new float[assetsCount];
            var onProgressSafe = onProgress ?? ProgressDummy;
            // Total progress is the mean of per-asset progress: with three assets at 1, 0.5 and 0
            // it reports 1.5 / 3 = 0.5.
            Action<int, float> onAssetProgress = (index, progress) =>
                                                 {
                assetsProgress[index] = progress;
                var totalProgress = assetsProgress.Sum()/assetsCount;
                onProgressSafe(totalProgress);
            };
            var failedAssets = new List<string>();
            // Every completion is counted, failed or not. onResponse fires once, when the count
            // reaches the number of keys, and carries an exception listing failed keys as the
            // caller wrote them if any failed.
            Action<string, bool> onAssetLoad = (assetKey, success) =>
                                               {
                if (!success)
                    failedAssets.Add(assetKey);
                loadedAssets.Add(assetKey);
                if (loadedAssets.Count != assetsCount)
                    return;
                if (failedAssets.Count == 0)
                    onResponse.Call();
                else
                {
                    var failMessage = string.Format("Failed to load assets: {0}", string.Join(", ", failedAssets.ToArray()));
                    onResponse.Call(new Exception(failMessage));
                }
            };
            for (int i = 0; i < assetsCount; i++)
            {
                // The loop values are copied so each callback keeps its own index and key.
                var index = i;
                var assetKey = assetKeys[i];
                var loadRequest = LoadAsset<TAssetType>(assetKey, referrer, (response) =>
                                                                            onAssetLoad(assetKey, response.Success),
                                                        (progress) => onAssetProgress(index, progress),
                                                        priority, forceReferenceInfo, loadMode);
                result.Add(loadRequest);
            }
            return result;
        }

        public override bool IsInMemory(string assetKey)
        {
            // Validates the manifest and the key first, so an unknown key throws instead of
            // returning false.
            CheckManifest();
            CheckAssetKey(assetKey);
            return base.IsInMemory(assetKey);
        }

        private void LoadAsset<TAsset>(LoadAssetRequest<TAsset> request) where TAsset : class
        {
            // Reads the current manifest when the request runs, not when it was made; the indexer
            // throws if the key is missing.
            var resourcePath = Manifest[request.AssetKey];
            AssetMemoryCache.LoadAsset(request.AssetKey, resourcePath, request.ReferenceInfo, request.OnProgress,
                                       (response) =>
                                       {
                                           // Errors and results from the cache are both passed on
                                           // to the request's Complete.
                                           if (response.HasErrors)
                                           {
                                               request.Complete(response.Error);
                                               return;
                                           }
                                           request.Complete(response.Object);
                                       },
                                       request.Priority);
        }

        private void CheckAssetKeys(List<string> assetKeys)
        {
            // A null or empty list is rejected with ArgumentNullException.
            if (assetKeys == null || assetKeys.Count == 0)
                throw new ArgumentNullException("assetKeys");
            var requestedKeysCount = assetKeys.Count;
            var missingKeys = new List<string>();
            for (int i = 0; i < requestedKeysCount; i++)
            {
                var assetKey = assetKeys[i].ToLower();
                if (!Manifest.ContainsKey(assetKey))
                    missingKeys.Add(assetKey);
            }
            // All missing keys are reported together, e.g. '2 of 5 requested assets not found in
            // manifest:' followed by the lower-cased keys.
            if (missingKeys.Count > 0)
                throw new Exception(string.Format("{0} of {1} requested assets not found in manifest:\n{2}",
                    missingKeys.Count, requestedKeysCount, string.Join(",", missingKeys.ToArray())));
        }

        private void CheckAssetKey(string assetKey)
        {
            // Null or empty keys throw ArgumentNullException, and keys absent from the manifest
            // after lower-casing throw KeyNotFoundException.
            if (string.IsNullOrEmpty(assetKey))
                throw new ArgumentNullException("assetKey");
            if (!Manifest.ContainsKey(assetKey.ToLower()))
                throw new KeyNotFoundException("assetKey");
        }

        public override LoadSceneRequest LoadScene(string sceneKey, IReferrer referrer, OnResponse onResponse,
                                                   OnProgress onProgress = null,
                                                   UnityEngine.SceneManagement.LoadSceneMode loadSceneMode = UnityEngine.SceneManagement.LoadSceneMode.Single,
                                                   RequestPriority priority = RequestPriority.Medium,
                                                   LoadMode loadMode = LoadMode.Default)
        {
            // Scene keys are neither checked against the manifest nor lower-cased; only an empty
            // key is rejected, and the referrer is passed on without checks.
            if (string.IsNullOrEmpty(sceneKey))
                throw new ArgumentNullException("sceneKey");
            var request = new LoadSceneRequest(sceneKey, referrer, loadSceneMode, onResponse, 
                                               onProgress ?? ProgressDummy, priority,
                                               GetRequestLoadMode(loadMode));
            // As with assets, the scene load starts only when ResourceSystem's worker processes
            // the request.
            request.ProcessAction = () => LoadScene(request);
            ResourceSystem.AddRequest(request);
            return request;
        }

        public override void UnloadCurrentScene()
        {
            this.SceneManager.UnloadCurrentScene();
        }

        private void LoadScene(LoadSceneRequest loadSceneRequest)
        {
            // Completes the request with the scene manager's error, or with no value on success.
            this.SceneManager.LoadScene(loadSceneRequest.SceneKey, loadSceneRequest.Referrer,
                            loadSceneRequest.OnProgress, (response) =>
                                                                       {
                    if (response.HasErrors)
                    {
                        loadSceneRequest.Complete(response.Error);
                        return;
                    }
                    loadSceneRequest.Complete();
                }, loadSceneRequest.LoadSceneMode);
        }

        public override void Unload(List<string> assetKeys, ReferenceInfo referenceInfo)
        {
            // Releases this reference from the cached entries for the listed keys and unloads those
            // left with no reference; keys are compared exactly, so they must already be lower-case.
            AssetMemoryCache.UnloadAssets(info => assetKeys.Contains(info.Key) && info.ReleaseReference(referenceInfo));
            // Once the cache has dropped its entries, Unity's Resources.UnloadUnusedAssets frees
            // objects nothing references any more.
            Resources.UnloadUnusedAssets();
        }

        public override void UnloadUnused()
        {
            // Asks the cache to unload its unused entries first, then lets Unity free what is no
            // longer referenced.
            AssetMemoryCache.UnloadUnusedAssets();
            Resources.UnloadUnusedAssets();
        }

        private void CheckManifest()
        {
            // Guards every asset call: the message tells the caller to run Initialize first.
            if (Manifest == null)
                throw new Exception(string.Format("{0} is not initialized, use Initialize method before",
                    typeof (ResourceFolderResourceProvider).Name));
        }
    }
}
