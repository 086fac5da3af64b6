using System.Collections.Generic;
using GameUI;
using UnityEngine;

namespace MVCS.Services
{
	/// <summary>
	/// IScreenManager over the menu scene's ScreensManager; it owns one loading splash. Without a
	/// menu scene there is no current screen and screen requests are dropped.
	/// </summary>
	public class ScreenManager : IScreenManager
	{
		private LoadingPopup _loadingSplash;

		public UIScreen CurrentScreen
		{
			get
			{
				var manager = Manager;
				return manager != null ? manager.currentScreen : null;
			}
		}

		private static ScreensManager Manager
		{
			get { return Object.FindObjectOfType<ScreensManager>(); }
		}

		public void ShowScreen(ScreensManager.Screens screen, Dictionary<string, string> parameters = null)
		{
			UIScreen.Show(screen, parameters);
		}

		public void ShowPreviousScreen(bool force = false)
		{
			var manager = Manager;
			if (manager != null)
				manager.ShowPrevScreen(force);
		}

		/// <summary>
		/// Shows the splash at once, or hides it; it is made the first time it is shown.
		/// </summary>
		public void ChangeLoadingSplashVisibility(bool visible)
		{
			if (!visible)
			{
				if (_loadingSplash != null)
					_loadingSplash.Hide();
				return;
			}
			if (_loadingSplash == null)
			{
				_loadingSplash = LoadingPopup.Create();
				var manager = Manager;
				if (manager != null)
					_loadingSplash.transform.SetParent(manager.transform.parent, false);
				_loadingSplash.transform.SetAsLastSibling();
			}
			_loadingSplash.Show(true);
		}
	}
}
