using System.Collections.Generic;
using UnityEngine;

namespace BattleMechs.Cheats.Internal
{
	/// <summary>
	/// The developer's log console over the game (the cheats panel's "Show console"): it keeps the
	/// last lines logged and draws them while shown. Made on first use; lives across scenes.
	/// </summary>
	public class ConsoleForDebug : MonoBehaviour
	{
		private const int MaxLines = 100;

		private static ConsoleForDebug _instance;

		private readonly List<string> _lines = new List<string>();
		private bool _shown;

		public static ConsoleForDebug instance
		{
			get
			{
				if (_instance == null)
				{
					var go = new GameObject("ConsoleForDebug");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<ConsoleForDebug>();
				}
				return _instance;
			}
		}

		public void Show(bool show)
		{
			_shown = show;
		}

		private void Awake()
		{
			Application.logMessageReceived += OnLog;
		}

		private void OnDestroy()
		{
			Application.logMessageReceived -= OnLog;
		}

		private void OnLog(string condition, string stackTrace, LogType type)
		{
			_lines.Add(type + ": " + condition);
			if (_lines.Count > MaxLines)
			{
				_lines.RemoveAt(0);
			}
		}

		private void OnGUI()
		{
			if (!_shown)
			{
				return;
			}
			if (GUI.Button(new Rect(0f, 0f, 100f, 40f), "Hide console"))
			{
				_shown = false;
			}
			for (int i = 0; i < _lines.Count; i++)
			{
				GUI.Label(new Rect(0f, 40f + i * 20f, Screen.width, 20f), _lines[i]);
			}
		}
	}
}
