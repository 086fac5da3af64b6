using System;
using Game.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Level
{
	/// <summary>
	/// Loads the game's scenes (menu, battle locations) and tells the caller once the scene is in.
	/// </summary>
	public class LevelController : Service
	{
		/// <summary>
		/// Loads a battle location as LoadScene does, the last frame staying on screen as its
		/// background until the new scene draws (drawing is the engine's: nothing more to do here).
		/// </summary>
		public void LoadSceneWithBgFreeze(string sceneName, int sceneIndex, Action onLoaded, string source = null)
		{
			LoadScene(sceneName, sceneIndex, onLoaded, source);
		}

		/// <summary>
		/// The app's LevelController (ApplicationContext) loads the scene (the cheats' form).
		/// </summary>
		public static void LoadScene(string sceneName, int sceneIndex, Action onLoaded)
		{
			ApplicationContext.LevelController.LoadScene(sceneName, sceneIndex, onLoaded, "Cheats");
		}

		/// <summary>
		/// Loads the scene named sceneName, or the one at sceneIndex in the build when no name is
		/// given; onLoaded runs once it has loaded. source names the caller in the log.
		/// </summary>
		public void LoadScene(string sceneName, int sceneIndex, Action onLoaded, string source = null)
		{
			if (!string.IsNullOrEmpty(source))
			{
				Debug.Log(string.Format("LevelController: {0} loads scene '{1}' ({2})", source, sceneName, sceneIndex));
			}

			Action<Scene, LoadSceneMode> loaded = null;
			loaded = (scene, mode) =>
			{
				if (string.IsNullOrEmpty(sceneName) ? scene.buildIndex != sceneIndex : scene.name != sceneName)
				{
					return;
				}

				SceneManager.sceneLoaded -= loaded;
				if (onLoaded != null)
				{
					onLoaded();
				}
			};
			SceneManager.sceneLoaded += loaded;

			if (string.IsNullOrEmpty(sceneName))
			{
				SceneManager.LoadScene(sceneIndex);
			}
			else
			{
				SceneManager.LoadScene(sceneName);
			}
		}
	}
}
