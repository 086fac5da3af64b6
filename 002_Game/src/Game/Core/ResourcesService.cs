using System;
using System.Collections;
using Scripts.Utils;
using UnityEngine;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ResourceFolderResourceProvider;

namespace Game.Core
{
	/// <summary>
	/// Loads the game's assets from the Resources folder: at once, or in the background through the
	/// resource system (007), which keeps each asset while an owner object of it lives. While the
	/// service is not begun only synchronous loads are possible.
	/// </summary>
	public class ResourcesService : Service, IReferrer
	{
		private ZENRIVAN.ResourceSystem.ResourceSystem _resourceSystem;
		private ResourceFolderResourceProvider _provider;
		private AsyncOperation _unloading;

		public bool OnlySyncOperations
		{
			get { return _resourceSystem == null; }
		}

		public override void Begin()
		{
			// The resource system answers through CoroutineManager from its own thread, so the
			// manager's object is made here, on the main thread.
			var mainThreadDispatcher = CoroutineManager.Instance;
			_provider = new ResourceFolderResourceProvider();
			_provider.Initialize(new ResourceFolderManifest());
			_resourceSystem = new ZENRIVAN.ResourceSystem.ResourceSystem();
			_resourceSystem.Bind(_provider);
		}

		public override void End()
		{
			_resourceSystem.Dispose();
			_resourceSystem = null;
			_provider = null;
		}

		public UnityEngine.Object Load(string path)
		{
			return Resources.Load(path);
		}

		/// <summary>
		/// Loads in the background; the asset is kept while the owner lives (the whole game for a
		/// null owner). onLoaded gets null for an asset that could not be loaded.
		/// </summary>
		public IResourceLoadRequest LoadAsync(string path, Action<UnityEngine.Object> onLoaded, GameObject owner)
		{
			var result = new ResourceLoadRequest();
			var key = path.ToLower();
			AddToManifest(key, path);
			IReferrer referrer = owner != null ? GameObjectReferrer.Create(owner) : this;
			result.Bind(_provider.LoadAsset<UnityEngine.Object>(key, referrer, response =>
			{
				if (response.HasErrors)
				{
					Debug.LogWarningFormat("[ResourcesService] {0}", response.Error.Message);
				}
				result.OnLoaded(response.Object);
				onLoaded.SafeInvoke(response.Object);
			}, result.OnProgress));
			return result;
		}

		/// <summary>
		/// Frees the assets whose owners are gone; loads made at once wait for it (WaitForUnload).
		/// </summary>
		public void UnloadUnused()
		{
			if (_provider != null)
			{
				_provider.AssetMemoryCache.UnloadUnusedAssets();
			}
			_unloading = Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Runs the action now, or once the unload in progress has finished.
		/// </summary>
		public void WaitForUnload(Action action)
		{
			if (_unloading == null || _unloading.isDone)
			{
				action();
				return;
			}
			ApplicationContext.CoroutineRunner.Start(WaitForUnloadCoroutine(_unloading, action));
		}

		bool IReferrer.IsDisposed()
		{
			return _resourceSystem == null;
		}

		/// <summary>
		/// The provider reads its manifest on the resource system's thread, so a new path goes into
		/// a new copy rather than into the manifest in use.
		/// </summary>
		private void AddToManifest(string key, string path)
		{
			if (_provider.Manifest.ContainsKey(key))
			{
				return;
			}
			var manifest = new ResourceFolderManifest();
			foreach (var pair in _provider.Manifest)
			{
				manifest.Add(pair.Key, pair.Value);
			}
			manifest.Add(key, path);
			_provider.Initialize(manifest);
		}

		private IEnumerator WaitForUnloadCoroutine(AsyncOperation unloading, Action action)
		{
			yield return unloading;
			action();
		}
	}
}
