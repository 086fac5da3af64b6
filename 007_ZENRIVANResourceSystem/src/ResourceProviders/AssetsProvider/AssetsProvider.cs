/*
 * Abstract contract for providers that load assets and scenes by string key and release them per
 * referrer. Derived classes implement loading, scene handling and unloading. The convenience
 * Unload overloads wrap a single key in a list and forward to the list version, building a
 * ReferenceInfo from the referrer and key when one is not given.
 */
using System.Collections.Generic;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine.SceneManagement;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public abstract class AssetsProvider : ResourceProvider
	{
		protected readonly SceneManager SceneManager = new SceneManager();	
		/// <summary>
		/// A no-op progress callback available to derived classes wherever a progress delegate is
		/// needed.
		/// </summary>
		protected readonly OnProgress ProgressDummy = delegate { };

		public abstract LoadAssetRequest<TAssetType> LoadAsset<TAssetType>(string assetKey, IReferrer referrer, OnResponse<TAssetType> onResponse, OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default)
			where TAssetType : class;

		public abstract List<LoadAssetRequest<TAssetType>> LoadAssets<TAssetType>(List<string> assetKeys, IReferrer referrer, OnResponse onResponse, OnProgress onProgress = null, RequestPriority priority = RequestPriority.Medium, ReferenceInfo forceReferenceInfo = null, LoadMode loadMode = LoadMode.Default)
			where TAssetType : class;
		
		public abstract LoadSceneRequest LoadScene(string sceneKey, IReferrer referrer, OnResponse onResponse, OnProgress onProgress = null, LoadSceneMode loadSceneMode = LoadSceneMode.Single, RequestPriority priority = RequestPriority.Medium, LoadMode loadMode = LoadMode.Default);
		public abstract void UnloadCurrentScene();
	
		public abstract void Unload(List<string> assetKeys, ReferenceInfo referenceInfo);
		public abstract void UnloadUnused();

		public void Unload(string assetKey, IReferrer referrer)
		{
			Unload(new List<string> { assetKey }, new ReferenceInfo(referrer, assetKey));
		}

		public void Unload(string assetKey, ReferenceInfo referenceInfo)
		{
			Unload(new List<string> { assetKey }, referenceInfo);
		}

		#region Properties

		public LoadMode LoadMode{ get; set; }
		#endregion

		/// <summary>
		/// Используется не default LoadMode из LoadModeSelector, а тот что реализуется задачей или переопределен в provider'e
		/// </summary>
		/// <param name="loadMode"></param>
		/// <returns></returns>
		protected LoadMode GetRequestLoadMode(LoadMode loadMode)
		{
			// A request's own load mode wins unless it is Default. Example: a request passing
			// Default gets this provider's LoadMode property, while any other value is returned
			// unchanged.
			return (loadMode != LoadMode.Default) ? loadMode : this.LoadMode;
		}
	}
}
