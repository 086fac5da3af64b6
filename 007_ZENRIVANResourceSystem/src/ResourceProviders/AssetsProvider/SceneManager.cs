/*
 * Loads Unity scenes through a coroutine on the main thread, reporting progress and a single
 * response. It remembers the last scene loaded in single mode, together with its referrer, so that
 * scene can be unloaded later.
 */
using System;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class SceneManager
	{
		public string CurrentSceneName { get; private set; }
		public IReferrer CurrentSceneReferrer { get; private set; }

		#region Public methods

		public void LoadScene(string sceneName, IReferrer referrer, OnProgress onProgress, OnResponse onResponse, LoadSceneMode loadMode = LoadSceneMode.Single)
		{
			CoroutineManager.Instance.StartCoroutineInMainThread(LoadScene(sceneName, loadMode, onProgress,
				response =>
				{
					// Only a successful load in LoadSceneMode.Single, whose enum value is 0,
					// replaces the current scene; additive loads leave it unchanged.
					if (response.Success && loadMode == 0)
					{
						CurrentSceneName = sceneName;
						CurrentSceneReferrer = referrer;
					}

					onResponse.Invoke(response);
				}));
		}

		public void UnloadCurrentScene()
		{
			if (string.IsNullOrEmpty(CurrentSceneName))
				return ;

			var _ = UnityEngine.SceneManagement.SceneManager.UnloadScene(CurrentSceneName);
			CurrentSceneName = null;
			CurrentSceneReferrer = null;
		}

		#endregion

		#region Private methods

		private IEnumerator LoadScene(string sceneName, LoadSceneMode sceneMode, OnProgress onProgress, OnResponse onResponse)
		{
			AsyncOperation loadOperation;
			try
			{
				loadOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, sceneMode);
				// A null operation is turned into an exception, so the catch reports it through
				// onResponse like any other failure.
				if (loadOperation == null)
					throw new InvalidOperationException("Scene '" + sceneName + "' could not be loaded.");
			}
			catch (Exception exception)
			{
				onResponse.Call(exception);
				yield break;
			}

			while (!loadOperation.isDone)
			{
				onProgress(loadOperation.progress);

				yield return null;
			}

			// The loop exits without reporting the final value, so completion is reported as 1
			// explicitly before the response.
			onProgress(1.0f);
			onResponse.Call();
			
			yield return null;
		}


		#endregion
	}
}
