/*
 * Swaps Resources.AssetLoader for a dictionary of screen prefabs, so ScreensManager builds screens
 * without the game's assets, and records every screen it shows through OnScreenShown. The three
 * prefabs are keyed "UI/Screens/" plus the screen name and kept under an inactive Assets object.
 * Tests call ShowScreen, back actions and ShowPrevScreen, then read currentScreen and the shown
 * list. Dispose puts the original loader back.
 */
using System;
using System.Collections.Generic;
using GameUI;
using UnityEngine;
using Xunit;
using Screens = GameUI.ScreensManager.Screens;

namespace Tests.Ui
{
	/// <summary>
	/// The menu's ScreensManager shows the screens the game asks for (the quests screen's back
	/// button through UIScreen.Show), keeps the history and goes back through it.
	/// </summary>
	public class ScreensManagerTests : IDisposable
	{
		private readonly ScreensManager _manager;
		private readonly List<UIScreen> _shown = new List<UIScreen>();
		/// <summary>
		/// The host loader is captured as a field initializer, before the constructor replaces it.
		/// </summary>
		private readonly Func<string, Type, UnityEngine.Object> _hostLoader = Resources.AssetLoader;

		public ScreensManagerTests()
		{
			EngineLoop.Reset();
			var prefabs = new Dictionary<string, GameObject>();
			var assets = new GameObject("Assets");
			// The inactive parent keeps the prefabs' own components from waking up; only the
			// instances the manager makes run.
			assets.SetActive(false);
			foreach (var screen in new[] { Screens.Garage, Screens.Bank, Screens.Workshop })
			{
				// A screen prefab: a QuestsScreen with the quests part (its back button) under it.
				var prefab = new GameObject(screen + "Prefab");
				prefab.transform.SetParent(assets.transform, false);
				// Every prefab is a QuestsScreen whatever its screen type, so any screen has the
				// back button part.
				prefab.AddComponent<QuestsScreen>();
				new GameObject("Back").AddComponent<QuestsUIScreenPart>().transform.SetParent(prefab.transform, false);
				prefabs["UI/Screens/" + screen] = prefab;
			}
			Resources.AssetLoader = (path, type) =>
			{
				GameObject prefab;
				// An unknown path returns null, the case ScreenWithoutPrefabLeavesTheCurrentOne
				// relies on.
				return prefabs.TryGetValue(path, out prefab) ? prefab : null;
			};
			_manager = new GameObject("UIRoot").AddComponent<ScreensManager>();
			_manager.OnScreenShown += _shown.Add;
		}

		public void Dispose()
		{
			Resources.AssetLoader = _hostLoader;
		}

		[Fact]
		public void BackButtonShowsGarageAndShowPrevScreenReturns()
		{
			_manager.ShowScreen(Screens.Workshop);
			var workshop = _manager.currentScreen;

			workshop.GetComponentInChildren<QuestsUIScreenPart>().OnBackClick();
			var garage = _manager.currentScreen;
			_manager.ShowPrevScreen();

			Assert.Equal(Screens.Garage, garage.ScreenType);
			// The instance is named after the screen, "Garage", not after its prefab.
			Assert.Equal("Garage", garage.name);
			Assert.Same(workshop, _manager.currentScreen);
			Assert.True(workshop.gameObject.activeSelf);
			Assert.False(garage.gameObject.activeSelf);
			// Going back shows the same workshop instance again, so it appears twice in the shown
			// list.
			Assert.Equal(new UIScreen[] { workshop, garage, workshop }, _shown);
		}

		[Fact]
		public void ScreenShownAgainLeavesTheHistorySoBackNeverLoops()
		{
			_manager.ShowScreen(Screens.Garage);
			_manager.ShowScreen(Screens.Workshop);
			// Reshowing Garage is expected to drop its earlier history entry, leaving Workshop
			// then Garage: the first back goes to Workshop and the second has nothing before it,
			// so Workshop stays.
			_manager.ShowScreen(Screens.Garage);

			_manager.ShowPrevScreen();
			_manager.ShowPrevScreen();

			Assert.Equal(Screens.Workshop, _manager.currentScreen.ScreenType);
		}

		[Fact]
		public void BackKeyGoesToThePreviousScreen()
		{
			_manager.ShowScreen(Screens.Bank);
			_manager.ShowScreen(Screens.Workshop);

			_manager.currentScreen.OnBackPressed();

			Assert.Equal(Screens.Bank, _manager.currentScreen.ScreenType);
		}

		[Fact]
		public void ScreenWithoutPrefabLeavesTheCurrentOne()
		{
			_manager.ShowScreen(Screens.Garage);

			UIScreen.Show(Screens.ClanExpansion, string.Empty);

			Assert.Equal(Screens.Garage, _manager.currentScreen.ScreenType);
			// The missing prefab must also leave no transition running.
			Assert.False(_manager.InTransition);
		}
	}
}
