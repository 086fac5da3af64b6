using System;
using System.Collections;
using Scripts.Utils;
using UnityEngine;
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
		private ResourceFolderManifest _manifest;
		private AsyncOperation _unloading;

		public bool OnlySyncOperations
		{
			get { return _resourceSystem == null; }
		}

		public override void Begin()
		{
			_manifest = new ResourceFolderManifest();
			_provider = new ResourceFolderResourceProvider();
			_provider.Initialize(_manifest);
			_resourceSystem = new ZENRIVAN.ResourceSystem.ResourceSystem();
			_resourceSystem.Bind(_provider);
		}

		public override void End()
		{
			_resourceSystem.Dispose();
			_resourceSystem = null;
			_provider = null;
			_manifest = null;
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
			_manifest[key] = path;
			IReferrer referrer = owner != null ? (IReferrer)GameObjectReferrer.Create(owner) : this;
			result.Bind(_provider.LoadAsset<UnityEngine.Object>(key, referrer, response =>
			{
				if (response.HasErrors)
				{
					Debug.LogWarningFormat("[ResourcesService] {0}", response.Error.Message);
				}
				result.OnLoaded(response.Object);
				onLoaded.SafeInvoke(response.Object);
			}, result.OnProgress, result.RequestPriority));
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

		private IEnumerator WaitForUnloadCoroutine(AsyncOperation unloading, Action action)
		{
			yield return unloading;
			action();
		}
	}
}
