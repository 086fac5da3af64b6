// Stands in for Unity's scene management: scenes aren't written; loading one replaces the objects of the old one and lets the host put the new one's objects in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		private readonly string _name;

		internal Scene(string name)
		{
			_name = name;
		}

		public string name
		{
			get { return _name; }
		}

		public string path
		{
			get { return "Assets/Scenes/" + _name + ".unity"; }
		}

		public int buildIndex
		{
			get { return SceneManager.SceneNames.IndexOf(_name); }
		}

		public bool isLoaded
		{
			get { return _name != null && SceneManager.LoadedScenes.Contains(_name); }
		}

		public bool IsValid()
		{
			return _name != null;
		}

		public GameObject[] GetRootGameObjects()
		{
			var name = _name;
			return EngineLoop.GameObjects.Where(go => go && go.transform.parent == null && go.SceneName == name && !go.DontDestroy).ToArray();
		}
	}

	public static class SceneManager
	{
		private class PendingLoad
		{
			public string Name;
			public LoadSceneMode Mode;
			public AsyncOperation Operation;
		}

		private static readonly List<PendingLoad> Pending = new List<PendingLoad>();
		internal static readonly List<string> LoadedScenes = new List<string>();
		private static string _activeScene;
		/// <summary>A scene has loaded since the host started the game (EngineLoop.Reset clears it).</summary>
		internal static bool LevelLoaded;

		/// <summary>The scenes in build order (set by the host); index 0 is the first scene.</summary>
		public static List<string> SceneNames { get; } = new List<string>();

		/// <summary>Called by the loader with a scene's name, after the old scene's objects are gone, to put the new scene's objects in.</summary>
		public static Action<string> ScenePopulator { get; set; }

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		public static int sceneCount
		{
			get { return LoadedScenes.Count; }
		}

		public static int sceneCountInBuildSettings
		{
			get { return SceneNames.Count; }
		}

		public static Scene GetActiveScene()
		{
			return new Scene(_activeScene);
		}

		public static Scene GetSceneByName(string name)
		{
			return LoadedScenes.Contains(name) ? new Scene(name) : default(Scene);
		}

		public static Scene GetSceneAt(int index)
		{
			return new Scene(LoadedScenes[index]);
		}

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded)
				return false;
			var old = GetActiveScene();
			_activeScene = scene.name;
			activeSceneChanged?.Invoke(old, scene);
			return true;
		}

		private static string NameOf(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= SceneNames.Count)
				throw new ArgumentException("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
			return SceneNames[sceneBuildIndex];
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		/// <summary>The scene loads at the start of the next frame, as in Unity.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			LoadSceneAsync(sceneName, mode);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			LoadScene(NameOf(sceneBuildIndex), mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			return LoadSceneAsync(NameOf(sceneBuildIndex), mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var operation = new AsyncOperation();
			Pending.Add(new PendingLoad { Name = sceneName, Mode = mode, Operation = operation });
			return operation;
		}

		[Obsolete("Use SceneManager.UnloadSceneAsync.")]
		public static bool UnloadScene(string sceneName)
		{
			if (!LoadedScenes.Contains(sceneName))
				return false;
			Unload(sceneName);
			return true;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var operation = new AsyncOperation();
			if (LoadedScenes.Contains(sceneName))
				Unload(sceneName);
			operation.Finish();
			return operation;
		}

		private static void Unload(string sceneName)
		{
			foreach (var go in new Scene(sceneName).GetRootGameObjects())
				EngineLoop.DestroyNow(go);
			LoadedScenes.Remove(sceneName);
			sceneUnloaded?.Invoke(new Scene(sceneName));
			if (_activeScene == sceneName)
				_activeScene = LoadedScenes.LastOrDefault();
		}

		/// <summary>Runs at the start of a frame: old objects go (Single), the host puts the scene in, then sceneLoaded and OnLevelWasLoaded (not for the first).</summary>
		internal static void ProcessPendingLoads()
		{
			while (Pending.Count > 0)
			{
				var load = Pending[0];
				if (!load.Operation.allowSceneActivation)
				{
					load.Operation.progress = 0.9f;
					return;
				}
				Pending.RemoveAt(0);
				if (load.Mode == LoadSceneMode.Single)
				{
					foreach (var go in EngineLoop.GameObjects.Where(g => g && g.transform.parent == null && !g.DontDestroy).ToArray())
						EngineLoop.DestroyNow(go);
					foreach (var name in LoadedScenes.ToArray())
						Unload(name);
				}
				LoadedScenes.Add(load.Name);
				var old = GetActiveScene();
				if (load.Mode == LoadSceneMode.Single || _activeScene == null)
				{
					_activeScene = load.Name;
					Time.timeSinceLevelLoad = 0f;
				}
				ScenePopulator?.Invoke(load.Name);
				load.Operation.Finish();
				var scene = new Scene(load.Name);
				if (load.Mode == LoadSceneMode.Single)
					activeSceneChanged?.Invoke(old, scene);
				sceneLoaded?.Invoke(scene, load.Mode);
				// As in Unity, not for the first scene the game starts on.
				if (LevelLoaded)
					EngineLoop.Broadcast("OnLevelWasLoaded", scene.buildIndex);
				LevelLoaded = true;
			}
		}
	}
}
