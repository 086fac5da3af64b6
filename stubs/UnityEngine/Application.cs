// Stands in for Unity's Application: the data paths and product settings the host sets, log events, quitting.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static string _persistentDataPath;

		/// <summary>Raised for every message logged through Debug, on the thread that logged it.</summary>
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		/// <summary>Set by the host; messages are also printed when true.</summary>
		public static bool PrintLog { get; set; } = true;

		public static string productName { get; set; } = "Game";
		public static string companyName { get; set; } = "Company";
		public static string identifier { get; set; } = "com.company.game";
		public static string version { get; set; } = "1.0";
		public static string unityVersion { get; set; } = "5.6.0f3";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get; set; }
		public static bool isMobilePlatform { get; set; } = true;
		public static bool isPlaying { get; set; } = true;
		public static bool isFocused { get; set; } = true;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static bool IsQuitting { get; private set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		/// <summary>Set by the host: whether the device is online.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The build index of the active scene (legacy API).</summary>
		public static int loadedLevel
		{
			get { return SceneManager.GetActiveScene().buildIndex; }
		}

		public static string loadedLevelName
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		/// <summary>Loads a scene by build index in place of the current one (legacy API).</summary>
		public static void LoadLevel(int index)
		{
			SceneManager.LoadScene(index);
		}

		public static void LoadLevel(string name)
		{
			SceneManager.LoadScene(name);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return SceneManager.LoadSceneAsync(index);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return SceneManager.LoadSceneAsync(levelName);
		}

		/// <summary>The folder for files kept between runs; the host points it at a folder on this machine.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null)
					_persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", productName);
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static string dataPath { get; set; } = AppContext.BaseDirectory;
		public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static string temporaryCachePath
		{
			get { return Path.Combine(persistentDataPath, "Cache"); }
		}

		internal static void Report(LogType type, string condition, string stackTrace)
		{
			if (PrintLog)
				Console.WriteLine("[" + type + "] " + condition);
			var handler = logMessageReceived;
			if (handler != null)
				handler(condition, stackTrace, type);
			var threaded = logMessageReceivedThreaded;
			if (threaded != null)
				threaded(condition, stackTrace, type);
		}

		/// <summary>Sends OnApplicationQuit to the behaviours, saves PlayerPrefs and marks the application as quitting.</summary>
		public static void Quit()
		{
			if (IsQuitting)
				return;
			IsQuitting = true;
			EngineLoop.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>There is no browser to open the link in.</summary>
		public static void OpenURL(string url)
		{
		}
	}
}
