using System.Reflection;
using Game.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests.Level
{
	/// <summary>
	/// The level controller loads a scene by name, or by build index when no name is given, and
	/// calls back once that scene is in.
	/// </summary>
	public class LevelControllerTests : System.IDisposable
	{
		public LevelControllerTests()
		{
			Tests.Core.GameApp.Running();
			SceneManager.SceneNames.Clear();
			SceneManager.SceneNames.AddRange(new[] { "Initialization", "Menu", "Springfield" });
		}

		/// <summary>
		/// A scene load destroys the app's objects that aren't kept across scenes; the reset ends
		/// the app's context, so the next test begins it anew.
		/// </summary>
		public void Dispose()
		{
			EngineLoop.Reset();
		}

		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void TutorialVictoryLeavesThroughTheFirstScene()
		{
			var go = new GameObject("TutorialVictory");
			go.SetActive(false);
			var victory = go.AddComponent<TutorialVictory>();
			var button = new GameObject("button").AddComponent<Button>();
			Set(victory, "_button", button);
			Set(victory, "_text", new GameObject("text").AddComponent<Text>());
			go.SetActive(true);
			EngineLoop.RunFrame();

			button.onClick.Invoke();
			EngineLoop.RunFrame();

			Assert.Same(ApplicationContext.LevelController, victory.levelController);
			Assert.Equal("Initialization", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void CallbackRunsOnceTheNamedSceneHasLoaded()
		{
			int loaded = 0;

			ApplicationContext.LevelController.LoadScene("Springfield", -1, () => loaded++, "test");
			int beforeFrame = loaded;
			EngineLoop.RunFrame();
			SceneManager.LoadScene("Menu");
			EngineLoop.RunFrame();

			Assert.Equal(0, beforeFrame);
			Assert.Equal(1, loaded);
		}
	}
}
