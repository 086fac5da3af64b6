/*
 * Exposes the asset, bundle, scene and unload operations of ManifestResourceProvider as extension
 * methods on ResourceSystem, so callers do not need to look up the provider themselves. Each
 * method fetches the provider with GetResourceProvider on every call and forwards its arguments
 * unchanged. The GameObject overloads are the exception: they first wrap the object with
 * GameObjectReferrer.Create. Where a method has these parameters, priority defaults to Medium and
 * load mode to Default, and both are passed through as given. The requests the provider creates
 * are returned as they are.
 */
using System.Collections.Generic;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.Infrastructure;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider
{
    public static class ManifestResourceProviderExtensions
    {
        /// <summary>
        /// Forwards to ManifestResourceProvider.LoadAsset with the referrer as given, and returns
        /// the provider's request unchanged.
        /// </summary>
        public static LoadAssetRequest<TAssetType> LoadAsset<TAssetType>(this ResourceSystem resourceSystem, string assetKey, IReferrer referrer, OnResponse<TAssetType> onResponse,
            OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default) where TAssetType : class
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().LoadAsset(assetKey, referrer, onResponse, onProgress,
                priority, forceReferenceInfo, loadMode);
        }

        /// <summary>
        /// Batch form: takes one shared untyped OnResponse and returns the provider's list of
        /// per-asset requests.
        /// </summary>
        public static List<LoadAssetRequest<TAssetType>> LoadAssets<TAssetType>(this ResourceSystem resourceSystem, List<string> assetKeys, IReferrer referrer, OnResponse onResponse,
            OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default) where TAssetType : class
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().LoadAssets<TAssetType>(assetKeys, referrer, onResponse, onProgress,
                priority, forceReferenceInfo, loadMode);
        }

        /// <summary>
        /// GameObject overload: wraps the object with GameObjectReferrer.Create before forwarding;
        /// otherwise it matches the IReferrer version.
        /// </summary>
        public static LoadAssetRequest<TAssetType> LoadAsset<TAssetType>(this ResourceSystem resourceSystem, string assetKey, GameObject referrer, OnResponse<TAssetType> onResponse,
            OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default) where TAssetType : class
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().LoadAsset(assetKey, GameObjectReferrer.Create(referrer), onResponse, onProgress,
                priority, forceReferenceInfo, loadMode);
        }

        /// <summary>
        /// Batch GameObject overload; the single wrapped referrer is passed once along with the
        /// whole key list.
        /// </summary>
        public static List<LoadAssetRequest<TAssetType>> LoadAssets<TAssetType>(this ResourceSystem resourceSystem, List<string> assetKeys, GameObject referrer, OnResponse onResponse,
            OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default) where TAssetType : class
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().LoadAssets<TAssetType>(assetKeys, GameObjectReferrer.Create(referrer), onResponse, onProgress,
                priority, forceReferenceInfo, loadMode);
        }

        /// <summary>
        /// Forwards bundle loading; loadToMemory defaults to false and is passed through, as are
        /// priority and load mode.
        /// </summary>
        public static LoadBundlesRequest LoadBundles(this ResourceSystem resourceSystem, List<BundleInfo> bundleInfos, OnResponse onResponse, OnProgress onProgress = null,
            bool loadToMemory = false, RequestPriority priority = RequestPriority.Medium, LoadMode loadMode = LoadMode.Default)
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().LoadBundles(bundleInfos, onResponse, onProgress, loadToMemory, priority, loadMode);
        }

        /// <summary>
        /// Unlike the other loaders, this takes no load mode or referrer, so only the keys,
        /// callbacks and priority reach the provider.
        /// </summary>
        public static LoadBundlesRequest PreLoadAssets(this ResourceSystem resourceSystem, List<string> assetKeys,
            OnResponse onResponse, OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium)
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().PreLoadAssets(assetKeys, onResponse, onProgress, priority);
        }

        /// <summary>
        /// loadSceneMode defaults to LoadSceneMode.Single and is forwarded as given, together with
        /// the referrer and load mode.
        /// </summary>
        public static LoadSceneRequest LoadScene(this ResourceSystem resourceSystem, string sceneKey, IReferrer referrer, OnResponse onResponse,
            OnProgress onProgress = null, LoadSceneMode loadSceneMode = LoadSceneMode.Single, RequestPriority priority = RequestPriority.Medium, LoadMode loadMode = LoadMode.Default)
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().LoadScene(sceneKey, referrer, onResponse, onProgress, loadSceneMode, priority, loadMode);
        }

        /// <summary>
        /// GameObject variant of LoadScene; wraps the referrer with GameObjectReferrer.Create
        /// before forwarding.
        /// </summary>
        public static LoadSceneRequest LoadScene(this ResourceSystem resourceSystem, string sceneKey, GameObject referrer, OnResponse onResponse,
            OnProgress onProgress = null, LoadSceneMode loadSceneMode = LoadSceneMode.Single, RequestPriority priority = RequestPriority.Medium, LoadMode loadMode = LoadMode.Default)
        {
            return resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().LoadScene(sceneKey, GameObjectReferrer.Create(referrer), onResponse, onProgress, loadSceneMode, priority, loadMode);
        }

        /// <summary>
        /// The Unload overloads differ in how the reference is identified: by an IReferrer or by an
        /// explicit ReferenceInfo.
        /// </summary>
        public static void Unload(this ResourceSystem resourceSystem, string assetKey, IReferrer referrer)
        {
            resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().Unload(assetKey, referrer);
        }

        public static void Unload(this ResourceSystem resourceSystem, string assetKey, ReferenceInfo referenceInfo)
        {
            resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().Unload(assetKey, referenceInfo);
        }

        /// <summary>
        /// Dependency-aware counterpart of Unload, forwarded as-is with the IReferrer.
        /// </summary>
        public static void UnloadWithDependencies(this ResourceSystem resourceSystem, string assetKey, IReferrer referrer)
        {
            resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().UnloadWithDependencies(assetKey, referrer);
        }

        /// <summary>
        /// Same as the IReferrer form, but the reference is identified by a ReferenceInfo.
        /// </summary>
        public static void UnloadWithDependencies(this ResourceSystem resourceSystem, string assetKey, ReferenceInfo referenceInfo)
        {
            resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().UnloadWithDependencies(assetKey, referenceInfo);
        }

        /// <summary>
        /// The list form takes only a ReferenceInfo; this class has no IReferrer overload for
        /// several keys.
        /// </summary>
        public static void Unload(this ResourceSystem resourceSystem, List<string> assetKeys, ReferenceInfo referenceInfo)
        {
            resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().Unload(assetKeys, referenceInfo);
        }

        /// <summary>
        /// Takes no arguments; the provider alone decides which assets count as unused.
        /// </summary>
        public static void UnloadUnused(this ResourceSystem resourceSystem)
        {
            resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().UnloadUnused();
        }


        /// <summary>
        /// Forwards to the provider's UnloadCurrentScene with no arguments.
        /// </summary>
        public static void UnloadCurrentScene(this ResourceSystem resourceSystem)
        {
            resourceSystem.GetResourceProvider<ManifestResourceProvider.ManifestResourceProvider>().UnloadCurrentScene();
        }
    }
}
