using System.Collections.Generic;
using GameUI;

namespace MVCS.Services
{
	/// <summary>
	/// The menu's screens and loading splash, for mediators, commands and services.
	/// </summary>
	public interface IScreenManager
	{
		UIScreen CurrentScreen { get; }

		void ShowScreen(ScreensManager.Screens screen, Dictionary<string, string> parameters = null);

		void ShowPreviousScreen(bool force = false);

		void ChangeLoadingSplashVisibility(bool visible);
	}
}
