/*
 * Request to load a scene by key. It records the referrer, the Unity scene load mode and the
 * resource load mode, and reports through SimpleRequest's OnResponse callback.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine.SceneManagement;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class LoadSceneRequest : SimpleRequest
	{
		public string SceneKey { get; private set; }
		public IReferrer Referrer { get; private set; }
		public LoadSceneMode LoadSceneMode { get; private set; }
		public LoadMode LoadMode { get; private set; }

		public LoadSceneRequest(string sceneKey, IReferrer referrer, LoadSceneMode loadSceneMode, OnResponse onResponse, OnProgress onProgress, RequestPriority priority, LoadMode loadMode)
			: base(onResponse, onProgress, priority)
		{
			SceneKey = sceneKey;
			Referrer = referrer;
			LoadSceneMode = loadSceneMode;
	        LoadMode = loadMode;
		}

	}
}
