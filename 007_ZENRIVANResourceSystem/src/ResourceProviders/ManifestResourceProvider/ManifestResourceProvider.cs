/*
 * Loads assets, asset bundles and scenes listed in a manifest. Each public load wraps its work in
 * a request whose ProcessAction calls a private worker; the request is then handed to
 * ResourceSystem, except for a cache hit in LoadAsset. An asset load expands the asset to its
 * manifest dependencies, loads their distinct bundles through BundleLoader, then extracts the
 * assets into BundlesAssetMemoryCache. Unloading releases references in that cache, and a bundle
 * is unloaded only when none of its assets is still in use. Initialize must supply the manifest
 * first, since nearly every path reads Manifest.
 */
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.AssetMemoryCache;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider
{
	/// <summary>
	/// It is Object responsible for getting Assets and storing them
	/// </summary>
	public class ManifestResourceProvider : AssetsProviderWithMemoryCache
	{
		//========================= Props =========================

		public ResourceSystemManifest Manifest { get; private set; }
		public BundlesAssetMemoryCache AssetMemoryCache { get; private set; }


		//========================= Fields =========================

		readonly BundleLoader _bundleLoader;
		readonly ResourceLoader _resourceLoader;

		//========================= Methods =========================

		public ManifestResourceProvider(IFileLoader fileLoader, IFileCache fileCache, IFileCacheFileInfoProvider provider, int maxAssetsLoadingsCount = 20)
		{
			// BundleLoader is built on this same ResourceLoader, so bundle loads and plain
			// downloads in LoadBundles share one file loader and file cache.
			_resourceLoader = new ResourceLoader(fileLoader, fileCache, provider);
			_bundleLoader = new BundleLoader(_resourceLoader);
			AssetMemoryCache = new BundlesAssetMemoryCache(maxAssetsLoadingsCount);
			// The base class gets the same cache instance, so inherited members such as IsInMemory
			// and Dispose work on the cache this class fills.
			base.AssetMemoryCache = AssetMemoryCache;
			
			LoadMode = LoadMode.Default;
		}

		/// <summary>
		/// Only stores the manifest. A later call replaces it for all requests that have not yet
		/// read it.
		/// </summary>
		public void Initialize(ResourceSystemManifest manifest)
		{
			Manifest = manifest;
		}

		private void CheckManifest()
		{
			if (Manifest == null)
			{
				throw new Exception($"{nameof(ManifestResourceProvider)} is not initialized, use Initialize method before");
			}
		}

		//========================= Bundles =========================

		public override void Dispose()
		{
			// The base class is disposed first, then the bundle loader.
			base.Dispose();
			
			if (_bundleLoader != null)
			{
				_bundleLoader.Dispose();
			}
		}

		public LoadBundlesRequest LoadBundles(List<BundleInfo> bundleInfos, OnResponse onResponse, OnProgress onProgress = null, bool loadToMemory = false,
			RequestPriority priority = RequestPriority.Medium, LoadMode loadMode = LoadMode.Default)
		{
			// An empty list is rejected with the same ArgumentNullException as null.
			if (bundleInfos == null || bundleInfos.Count == 0)
			{
				throw new ArgumentNullException(nameof(bundleInfos));
			}

			var request = new LoadBundlesRequest(bundleInfos, onResponse, onProgress ?? (progress => { }), loadToMemory, priority, GetRequestLoadMode(loadMode));
			// The actual loading is deferred: it runs only when ResourceSystem processes the
			// queued request.
			request.ProcessAction = () => { LoadBundles(request); };
			ResourceSystem.AddRequest(request);

			return request;
		}

		/// <summary>
		/// Resolves each key to itself plus its dependencies and removes duplicates. It then maps
		/// those assets to bundles and removes duplicates again. For example, keys a and b that
		/// both depend on c give assets a, c, b; if a and c share bundle X and b is in Y, the
		/// request covers X and Y. Distinct relies on the equality of AssetInfo and BundleInfo.
		/// </summary>
		public LoadBundlesRequest PreLoadAssets(List<string> assetKeys, OnResponse onResponse, OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium)
		{
			CheckAssetKeys(assetKeys);

			var bundlesToLoad = new List<BundleInfo>();
			var assetsInfo = new List<AssetInfo>();

			for (int i = 0, count = assetKeys.Count; i < count; i++)
			{
				string assetKey = assetKeys[i];
				List<AssetInfo> assetWithDependencies = Manifest.GetAssetWithDependencies(assetKey);
				assetsInfo.AddRange(assetWithDependencies);
			}

			assetsInfo = assetsInfo.Distinct().ToList();

			for (int i = 0, count = assetsInfo.Count; i < count; i++)
			{
				AssetInfo assetInfo = assetsInfo[i];
				BundleInfo bundleInfo = Manifest.GetBundleByAssetName(assetInfo.Name);
				bundlesToLoad.Add(bundleInfo);
			}

			bundlesToLoad = bundlesToLoad.Distinct().ToList();

			// loadToMemory keeps its default false, so the bundles are only downloaded through
			// ResourceLoader, not loaded into memory, and the mode is forced to Online.
			return LoadBundles(bundlesToLoad, onResponse, onProgress, priority: priority, loadMode: LoadMode.Online);
		}

		private void LoadBundles(LoadBundlesRequest request)
		{
			List<BundleInfo> bundleInfos = request.BundleInfos;

			OnResponse onResponse = response =>
			{
				if (response.HasErrors)
				{
					request.Complete(response.Error);
					return;
				}
				request.Complete();
			};

			// When loading to memory, BundleLoader loads the bundles. Otherwise they are treated
			// as plain loadable contents and only downloaded. Both paths finish the request
			// through the same onResponse wrapper.
			if (request.LoadToMemory)
			{
				_bundleLoader.LoadBundles(bundleInfos, request.LoadMode, request.OnProgress, response => { onResponse.Invoke(response); });
			}
			else
			{
				var loadableContents = new List<LoadableContent>();

				for (int i = 0, count = bundleInfos.Count; i < count; i++)
				{
					BundleInfo bundleInfo = bundleInfos[i];
					loadableContents.Add(bundleInfo);
				}

				_resourceLoader.DownloadContents(loadableContents, request.LoadMode, request.OnProgress, onResponse);
			}
		}

		//========================= Asset =========================

		public override LoadAssetRequest<TAssetType> LoadAsset<TAssetType>(string assetKey, IReferrer referrer, OnResponse<TAssetType> onResponse, OnProgress onProgress = null,
			RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default)
		{
			// A forced ReferenceInfo overrides the referrer argument, so its referrer is the one
			// checked for null and disposal.
			if (forceReferenceInfo != null)
			{
				referrer = forceReferenceInfo.Referrer;
			}

			if (string.IsNullOrEmpty(assetKey))
			{
				throw new ArgumentNullException(nameof(assetKey));
			}

			if (referrer == null || referrer.IsDisposed())
			{
				throw new ArgumentNullException(nameof(referrer));
			}

			// Keys are lowercased before the manifest and cache lookups, so callers may pass any
			// casing.
			assetKey = assetKey.ToLower();

			CheckManifest();
			if (!Manifest.AssetInfos.ContainsKey(assetKey))
			{
				throw new KeyNotFoundException(nameof(assetKey));
			}

			// The caller's handler is dispatched through CoroutineManager, and any exception it
			// throws is logged instead of reaching the loader.
			OnResponse<TAssetType> requestOnResponse = response =>
			{
				CoroutineManager.Instance.Dispatch(() =>
				{
					try
					{
						onResponse.Invoke(response);
					}
					catch (Exception e)
					{
						Debug.LogError($"Error in response handler for requested asset '{assetKey}' : {e.Message}\n{e.StackTrace}");
					}
				});
			};

			var info = forceReferenceInfo ?? new ReferenceInfo(referrer, assetKey);
			var request = new LoadAssetRequest<TAssetType>(assetKey, info, requestOnResponse, onProgress ?? ProgressDummy, priority, GetRequestLoadMode(loadMode));
			request.ProcessAction = () => { LoadAsset(request); };

			// A cached asset completes the request right away without queuing it, so ProcessAction
			// never runs for it.
			if (AssetMemoryCache.Contains(assetKey))
			{
				Object asset = AssetMemoryCache.GetAsset(assetKey, info, true);
				request.Complete(asset);
			}
			else
			{
				ResourceSystem.AddRequest(request);
			}

			return request;
		}

		/// <summary>
		/// Loads every key as its own LoadAsset request, all sharing one referrer, and reports a
		/// single combined result. Duplicate keys each get a request and each count toward
		/// completion.
		/// </summary>
		public override List<LoadAssetRequest<TAssetType>> LoadAssets<TAssetType>(List<string> assetKeys, IReferrer referrer, OnResponse onResponse, OnProgress onProgress = null,
			RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default)
		{
			CheckManifest();
			
			if (forceReferenceInfo != null)
			{
				referrer = forceReferenceInfo.Referrer;
			}

			// Unlike LoadAsset, this check does not test IsDisposed; the per-key LoadAsset calls
			// still do.
			if (referrer == null)
			{
				throw new ArgumentNullException(nameof(referrer));
			}

			CheckAssetKeys(assetKeys);

			int assetsCount = assetKeys.Count;

			var requests = new List<LoadAssetRequest<TAssetType>>(assetsCount);
			var loadedAssets = new List<string>(assetsCount);
			var assetsProgress = new float[assetsCount];

			// Overall progress is the mean of each asset's last reported progress. For example,
			// with 4 assets at 1, 0.5, 0 and 0, it reports 1.5 / 4 = 0.375.
			Action<int, float> onAssetProgress = (index, progress) =>
			{
				if (onProgress == null)
				{
					return;
				}

				assetsProgress[index] = progress;
				float currentProgress = assetsProgress.Sum() / assetsCount;
				onProgress.Invoke(currentProgress);
			};

			var failedAssets = new List<string>();
			// Completion is counted rather than tracked per key. Once as many results as requested
			// keys have arrived, onResponse fires once, carrying an exception that lists the
			// failed keys (in the caller's casing) if any failed.
			Action<string, bool> onAssetLoad = (assetKey, success) =>
			{
				if (!success)
				{
					failedAssets.Add(assetKey);
				}

				loadedAssets.Add(assetKey);

				if (loadedAssets.Count == assetsCount)
				{
					if (failedAssets.Count == 0)
					{
						onResponse.Call();
					}
					else
					{
						string message = $"Failed to load assets: {string.Join(", ", failedAssets.ToArray())}";
						onResponse.Call(new Exception(message));
					}
				}
			};

			for (int i = 0; i < assetsCount; i++)
			{
				int index = i;
				string assetKey = assetKeys[i];
				LoadAssetRequest<TAssetType> request = LoadAsset<TAssetType>(assetKey, referrer, response => { onAssetLoad(assetKey, response.Success); }, progress => { onAssetProgress(index, progress); },
					priority, forceReferenceInfo, loadMode);
				requests.Add(request);
			}

			return requests;
		}

		public override bool IsInMemory(string assetKey)
		{
			CheckManifest();
			// The key is validated in lowercase, but the unchanged key is passed to the base
			// lookup.
			CheckAssetKey(assetKey);

			return base.IsInMemory(assetKey);
		}

		/// <summary>
		/// Queued worker for LoadAsset. Bundle loading reports progress over 0 to 0.5 and asset
		/// extraction over 0.5 to 1. For example, bundle progress 0.6 shows as 0.3, and extraction
		/// progress 0.4 shows as 0.7.
		/// </summary>
		private void LoadAsset<TAssetType>(LoadAssetRequest<TAssetType> request) where TAssetType : class
		{
			string assetKey = request.AssetKey;

			List<AssetInfo> assetsToLoad = Manifest.GetAssetWithDependencies(assetKey);
			var bundlesToLoad = new List<BundleInfo>();

			foreach (AssetInfo assetInfo in assetsToLoad)
			{
				BundleInfo bundleInfo = Manifest.GetBundleByAssetName(assetInfo.Name);
				bundlesToLoad.Add(bundleInfo);
			}

			bundlesToLoad = bundlesToLoad.Distinct().ToList();

			var onBundlesLoad = new OnResponse<Dictionary<BundleInfo, AssetBundle>>(response =>
			{
				if (response.HasErrors)
				{
					request.Complete(response.Error);
					return;
				}

				// Maps each asset name, including dependencies, to the loaded bundle that holds
				// it. All of them are loaded into the cache under the request's one ReferenceInfo.
				var bundlesAssets = new Dictionary<string, AssetBundle>();

				Dictionary<BundleInfo, AssetBundle> bundles = response.Object;
				foreach (AssetInfo assetInfo in assetsToLoad)
				{
					BundleInfo bundleInfo = Manifest.GetBundleByAssetName(assetInfo.Name);
					bundlesAssets.Add(assetInfo.Name, bundles[bundleInfo]);
				}

				AssetMemoryCache.LoadAssets(bundlesAssets, request.ReferenceInfo, progress => { request.OnProgress.Invoke(0.5f + 0.5f * progress); },
					assetsLoadResponse =>
					{
						if (assetsLoadResponse.HasErrors)
						{
							request.Complete(assetsLoadResponse.Error);
							return;
						}

						// Only the requested key's object is returned to the caller; the
						// dependencies stay in the cache holding the same reference.
						Object asset = assetsLoadResponse.Object[assetKey];
						request.Complete(asset);
					}, request.Priority);
			});

			_bundleLoader.LoadBundles(bundlesToLoad, request.LoadMode, progress => { request.OnProgress.Invoke(progress / 2f); }, onBundlesLoad);
		}

		/// <summary>
		/// Collects every missing key before throwing, so one exception lists them all. For
		/// example, 3 keys with 1 missing gives "1 of 3 requested assets not found in manifest".
		/// The lowercased form is used only for this check.
		/// </summary>
		private void CheckAssetKeys(List<string> assetKeys)
		{
			if (assetKeys == null || assetKeys.Count == 0)
			{
				throw new ArgumentNullException(nameof(assetKeys));
			}

			int requestedCount = assetKeys.Count;
			var notFoundAssetKeys = new List<string>();

			for (int i = 0; i < requestedCount; i++)
			{
				string assetKey = assetKeys[i].ToLower();
				if (!Manifest.AssetInfos.ContainsKey(assetKey))
				{
					notFoundAssetKeys.Add(assetKey);
				}
			}

			if (notFoundAssetKeys.Count > 0)
			{
				throw new Exception($"{notFoundAssetKeys.Count} of {requestedCount} requested assets not found in manifest:\n{string.Join(",", notFoundAssetKeys.ToArray())}");
			}
		}

		private void CheckAssetKey(string assetKey)
		{
			if (string.IsNullOrEmpty(assetKey))
			{
				throw new ArgumentNullException(nameof(assetKey));
			}

			// The KeyNotFoundException message is the parameter name, not the missing key.
			if (!Manifest.AssetInfos.ContainsKey(assetKey.ToLower()))
			{
				throw new KeyNotFoundException(nameof(assetKey));
			}
		}

		public override void Unload(List<string> assetKeys, ReferenceInfo referenceInfo)
		{
			// Only this exact reference is released from the listed assets; an asset is unloaded
			// once no reference is left, so other referrers keep their assets.
			List<string> unloadedAssets = AssetMemoryCache.UnloadAssets(info => assetKeys.Contains(info.Key) && info.ReleaseReference(referenceInfo));
			// UnloadAssets returns the keys it actually removed, and only their bundles are
			// considered for unloading.
			UnloadUnusedBundles(unloadedAssets);
		}

		public override void UnloadUnused()
		{
			// The keys the cache drops here drive the same bundle cleanup as Unload.
			List<string> unloadedAssets = AssetMemoryCache.UnloadUnusedAssets();
			UnloadUnusedBundles(unloadedAssets);
		}

		public void UnloadWithDependencies(string assetKey, IReferrer referrer)
		{
			// Builds the ReferenceInfo from the referrer and key, as LoadAsset does when no
			// reference is forced, so the release can match the reference taken at load time.
			UnloadWithDependencies(assetKey, new ReferenceInfo(referrer, assetKey));
		}

		public void UnloadWithDependencies(string assetKey, ReferenceInfo referenceInfo)
		{
			// Expands the key to itself and its manifest dependencies, so everything that
			// LoadAsset loaded for it is released.
			List<string> assetKeys = Manifest.GetAssetWithDependencies(assetKey).Select(info => info.Name).ToList();
			Unload(assetKeys, referenceInfo);
		}

		/// <summary>
		/// Maps removed assets to their bundles, removes duplicates, then keeps only bundles whose
		/// assets are all out of use. For example, if bundle X holds a and b and only a was
		/// unloaded while b is still in use, X stays loaded.
		/// </summary>
		private void UnloadUnusedBundles(List<string> unloadedAssets)
		{
			var bundlesToUnload = new List<BundleInfo>();
			for (int i = 0, count = unloadedAssets.Count; i < count; i++)
			{
				string unloadedAsset = unloadedAssets[i];
				BundleInfo bundleInfo = Manifest.GetBundleByAssetName(unloadedAsset);
				bundlesToUnload.Add(bundleInfo);
			}

			if (bundlesToUnload.Count == 0)
			{
				return;
			}

			bundlesToUnload = bundlesToUnload.Distinct().ToList();
			bundlesToUnload = bundlesToUnload.Where(bundleInfo => bundleInfo.AssetInfos.All(assetKey => !AssetMemoryCache.IsInUse(assetKey))).ToList();
			_bundleLoader.UnloadBundles(bundlesToUnload);
		}

		//========================= Scene =========================

		public override LoadSceneRequest LoadScene(string sceneKey, IReferrer referrer, OnResponse onResponse, OnProgress onProgress = null, LoadSceneMode loadSceneMode = LoadSceneMode.Single,
			RequestPriority priority = RequestPriority.Medium, LoadMode loadMode = LoadMode.Default)
		{
			if (string.IsNullOrEmpty(sceneKey))
			{
				throw new ArgumentNullException(nameof(sceneKey));
			}

			if (referrer == null)
			{
				throw new ArgumentNullException(nameof(referrer));
			}

			// Scene keys are looked up as given, without the lowercasing applied to asset keys.
			if (!Manifest.SceneInfos.ContainsKey(sceneKey))
			{
				throw new KeyNotFoundException(nameof(sceneKey));
			}

			var request = new LoadSceneRequest(sceneKey, referrer, loadSceneMode, onResponse, onProgress ?? ProgressDummy, priority, GetRequestLoadMode(loadMode));
			request.ProcessAction = () => { LoadScene(request); };
			ResourceSystem.AddRequest(request);

			return request;
		}

		public override void UnloadCurrentScene()
		{
			if (string.IsNullOrEmpty(SceneManager.CurrentSceneName))
			{
				return;
			}

			// Releases the scene's dependencies with a ReferenceInfo built from the current scene
			// referrer and name, then unloads the scene itself.
			SceneInfo sceneInfo = Manifest.SceneInfos[SceneManager.CurrentSceneName];
			Unload(sceneInfo.Dependencies, new ReferenceInfo(SceneManager.CurrentSceneReferrer, SceneManager.CurrentSceneName));

			SceneManager.UnloadCurrentScene();
		}

		private void LoadScene(LoadSceneRequest loadSceneRequest)
		{
			string sceneKey = loadSceneRequest.SceneKey;
			IReferrer referrer = loadSceneRequest.Referrer;

			SceneInfo sceneInfo = Manifest.SceneInfos[sceneKey];

			// The previous scene is replaced only in Single mode and only when a scene is
			// currently loaded; in additive loads it is left alone.
			bool unloadPreviousScene = !string.IsNullOrEmpty(SceneManager.CurrentSceneName);
			unloadPreviousScene &= loadSceneRequest.LoadSceneMode == LoadSceneMode.Single;

			ReferenceInfo referenceInfo = new ReferenceInfo(referrer, sceneKey);
			ReferenceInfo previousSceneReferenceInfo = null;
			List<string> unloadAfter = null;

			if (unloadPreviousScene)
			{
				string currentSceneName = SceneManager.CurrentSceneName;
				SceneInfo currentSceneInfo = Manifest.SceneInfos[currentSceneName];

				List<AssetInfo> currentSceneDependencies = Manifest.GetSceneDependencies(currentSceneInfo);
				List<AssetInfo> newSceneDependencies = Manifest.GetSceneDependencies(sceneInfo);

				previousSceneReferenceInfo = new ReferenceInfo(SceneManager.CurrentSceneReferrer, SceneManager.CurrentSceneName);
				// Dependencies shared with the new scene are released only after the new scene has
				// taken its own references. This keeps their reference count from reaching zero in
				// between and reloading them. For example, old {a, b} and new {b, c}: a is
				// released now, and b after b and c load.
				unloadAfter = currentSceneDependencies.Intersect(newSceneDependencies).Select(info => info.Name).ToList();
				List<string> unloadImmediately = currentSceneDependencies.Except(newSceneDependencies).Select(info => info.Name).ToList();

				// The old scene and its unshared assets go before any new loading starts.
				SceneManager.UnloadCurrentScene();
				Unload(unloadImmediately, previousSceneReferenceInfo);
			}

			OnResponse onSceneLoaded = response =>
			{
				if (response.HasErrors)
				{
					loadSceneRequest.Complete(response.Error);
					return;
				}

				loadSceneRequest.Complete();
			};

			// Final stage: the scene itself loads over progress 0.7 to 1.
			OnResponse onSceneBundleLoaded = response =>
			{
				if (response.HasErrors)
				{
					loadSceneRequest.Complete(response.Error);
					return;
				}

				SceneManager.LoadScene(sceneInfo.Name, referrer,
					progress => { loadSceneRequest.OnProgress.Invoke(0.7f + 0.3f * progress); }, onSceneLoaded, loadSceneRequest.LoadSceneMode);
			};

			// After the dependencies load, the shared old references are released. The scene's own
			// bundle is then loaded into memory at Critical priority as a separate queued request,
			// with progress 0.5 to 0.7.
			OnResponse onAssetsLoaded = response =>
			{
				if (response.HasErrors)
				{
					loadSceneRequest.Complete(response.Error);
					return;
				}

				if (unloadPreviousScene)
				{
					Unload(unloadAfter, previousSceneReferenceInfo);
				}

				BundleInfo sceneBundle = Manifest.GetBundleByAssetName(sceneKey);
				List<BundleInfo> bundleInfos = new List<BundleInfo> { sceneBundle };

				LoadBundles(bundleInfos, onSceneBundleLoaded, progress => { loadSceneRequest.OnProgress.Invoke(0.5f + progress * 0.2f); }, true,
					RequestPriority.Critical, loadSceneRequest.LoadMode);
			};

			if (sceneInfo.Dependencies.Count > 0)
			{
				// Dependencies load under one forced ReferenceInfo (referrer, sceneKey) with
				// progress 0 to 0.5, so they can later be released together.
				LoadAssets<object>(sceneInfo.Dependencies, loadSceneRequest.Referrer, onAssetsLoaded, progress => { loadSceneRequest.OnProgress.Invoke(progress / 2f); },
					RequestPriority.Critical, referenceInfo, loadSceneRequest.LoadMode);
			}
			else
			{
				// With no dependencies, the same continuation runs directly, so the scene bundle
				// and scene still load.
				onAssetsLoaded.Invoke(new SimpleResponse());
			}
		}
	}
}
