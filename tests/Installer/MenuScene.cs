using Game.Core;
using GameUI;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tests.Installer
{
	/// <summary>
	/// The Menu scene's objects as the host puts them in: the UI root with its managers, the event
	/// system, and the menu's context object with its ContextHolder and, after it, the installer.
	/// Roots stay inactive until all are made, then wake in order; one frame runs the Starts.
	/// </summary>
	static class MenuScene
	{
		public static GameInstaller Load()
		{
			var root = Make("UIRoot");
			root.AddComponent<Canvas>();
			root.AddComponent<CanvasScaler>();
			root.AddComponent<ChangeScaleFactorByHeight>();
			root.AddComponent<CoreGameUIRoot>();
			Child("ScreensManager", root).AddComponent<ScreensManager>();
			Child("ScreenPartsContainer", root).AddComponent<ScreenPartsContainer>();
			Child("DialogManager", root).AddComponent<DialogManager>();
			var events = Make("EventSystem");
			events.AddComponent<EventSystem>();
			var context = Make("MenuContext");
			context.AddComponent<ContextHolder>().ContextName = "MenuContext";
			var installer = context.AddComponent<GameInstaller>();

			root.SetActive(true);
			events.SetActive(true);
			context.SetActive(true);
			EngineLoop.RunFrame();
			return installer;
		}

		private static GameObject Make(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		private static GameObject Child(string name, GameObject parent)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
