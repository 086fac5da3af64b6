/*
 * Loads views shipped under the game's resources folder through the engine loop and checks that
 * they open and behave as the game uses them. MenuContext.CoreGameUI is set for each test and
 * cleared afterward. One test walks every JSON file under Resources.Folder and loads each by its
 * resource path.
 */
using System;
using System.IO;
using Game.Core;
using GameUI;
using Tests.Core;
using UnityEngine;
using UTests.Actions;
using UTests.Utils;
using Xunit;

namespace Tests.Views
{
	/// <summary>
	/// The views shipped under 002_Game/Resources open as the game opens them: the error popup, a
	/// screen part, the UI tests' path dictionary; a path with no file loads nothing.
	/// </summary>
	public class ShippedViewsTests : IDisposable
	{
		public ShippedViewsTests()
		{
			EngineLoop.Reset();
			GameResources.Use();
			MenuContext.CoreGameUI = new CoreGameUI();
		}

		public void Dispose()
		{
			MenuContext.CoreGameUI = null;
		}

		[Fact]
		public void ErrorPopupShowsTheErrorAndItsOkButtonClosesIt()
		{
			var closed = false;
			var popup = ErrorPopup.Create("Server is down", () => closed = true);
			EngineLoop.RunFrame();
			Assert.Equal("Server is down", popup.InfoText);

			// A UI test step that clicks the button found through the path dictionary key
			// "ErrorPopup.Ok".
			var click = new GameObject("Step").AddComponent<ButtonClick>();
			click.testPathKey = "ErrorPopup.Ok";
			click.startDelay = -1f;
			// TestAction should report the click as done. The next frame lets the popup call its
			// close callback and be destroyed.
			Assert.True(click.TestAction());
			EngineLoop.RunFrame();

			Assert.True(closed);
			Assert.True(popup == null);
		}

		[Fact]
		public void ScreenPartOpensWithItsFieldsBoundToItsOwnObjects()
		{
			// The parent check below expects GetUIScreenPart to place the part under the
			// ScreensManager below this root.
			var root = new GameObject("UIRoot");
			root.AddComponent<CoreGameUIRoot>();
			var screens = new GameObject("Screens").AddComponent<ScreensManager>();
			screens.transform.SetParent(root.transform, false);

			var part = MenuContext.CoreGameUI.GetUIScreenPart<MechsListViewUIScreenPart>("MechsListViewUIScreenPart", null);
			part.Show(null);

			Assert.Same(screens.transform, part.transform.parent);
			Assert.Same(part.transform, part.touchInput.transform.parent);
			Assert.Same(part.transform, part.leftArrowGO.transform.parent);
			Assert.False(part.leftArrowGO.activeSelf);
			Assert.False(part.rightArrowGO.activeSelf);
		}

		[Fact]
		public void PathDictionaryAnswersAShippedKey()
		{
			string path;
			// A known key gives its full hierarchy path, and an unknown key returns false.
			Assert.True(TestPathDictionary.Instance.FindByKey("UniversalPopup.Cancel", out path));
			Assert.Equal("UniversalPopup(Clone)/Buttons/ButtonForPopupCANCEL/Background", path);
			Assert.False(TestPathDictionary.Instance.FindByKey("Nowhere.Button", out path));
		}

		[Fact]
		public void EveryShippedViewBuildsFromTheClassesItNames()
		{
			foreach (var file in Directory.GetFiles(Resources.Folder, "*.json", SearchOption.AllDirectories))
			{
				// For example, "UI/ListElements/BuffListElement.json" under the folder becomes
				// "UI/ListElements/BuffListElement", with forward slashes on every platform. The
				// path doubles as the failure message.
				var path = Path.ChangeExtension(Path.GetRelativePath(Resources.Folder, file), null).Replace('\\', '/');
				Assert.True(Resources.Load(path) != null, path);
			}
		}

		[Fact]
		public void PathWithNoFileLoadsNothing()
		{
			var container = new GameObject("Parts").AddComponent<ScreenPartsContainer>();

			// No file exists for QuestsUIScreenPart, so Get answers null.
			Assert.Null(container.Get<QuestsUIScreenPart>());
			Assert.Null(Resources.Load<TestPathDictionary>("UTests/NoSuchDictionary"));
		}
	}
}
