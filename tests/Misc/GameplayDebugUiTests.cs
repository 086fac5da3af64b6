using Game.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// The debug overlay scene is loaded on top of the battle, and its speed view is then shown and
	/// hidden through GameplayDebugUiManager until the view is destroyed.
	/// </summary>
	public class GameplayDebugUiTests
	{
		[Fact]
		public void OverlaysSpeedViewIsShownAndHiddenUntilDestroyed()
		{
			Tests.Core.GameApp.Running();
			var populator = SceneManager.ScenePopulator;
			SpeedView view = null;
			SceneManager.ScenePopulator = name =>
			{
				if (name == "GameplayDebugUI")
					view = new GameObject("SpeedView").AddComponent<SpeedView>();
				else if (populator != null)
					populator(name);
			};
			var manager = new GameplayDebugUiManager { coroutineRunner = ApplicationContext.CoroutineRunner };
			try
			{
				manager.Begin();
				EngineLoop.RunUntil(() => view != null, 100);
				EngineLoop.RunFrames((int)(1f / EngineLoop.FrameTime));

				manager.HideUI();
				var hidden = !view.gameObject.activeSelf;
				manager.ShowUI();
				var shown = view.gameObject.activeSelf;
				manager.HideUI();
				Object.Destroy(view.gameObject);
				EngineLoop.RunFrame();
				manager.ShowUI();

				Assert.True(hidden);
				Assert.True(shown);
				Assert.False(view.gameObject.activeSelf);
			}
			finally
			{
				manager.End();
				SceneManager.ScenePopulator = populator;
			}
		}
	}
}
