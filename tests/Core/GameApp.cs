using Game.Core;

namespace Tests.Core
{
	/// <summary>
	/// The running game app for tests: the host's Resources, and ApplicationContext active. A test
	/// that resets the engine destroys the app's behaviour, which ends the context (Unity never
	/// does so mid-run), so it is begun again here.
	/// </summary>
	static class GameApp
	{
		public static App Running()
		{
			GameResources.Use();
			var app = App.Instance;
			// After a second reset the context is still active (App's behaviour, which ends it, was
			// destroyed by the first), but its coroutine runner's object is gone: begin it anew.
			if (app.FindContext("ApplicationContext") != null && UnityEngine.Object.FindObjectOfType<CoroutineApiProvider>() == null)
				app.EndContext("ApplicationContext");
			if (app.FindContext("ApplicationContext") == null)
				app.BeginContext("ApplicationContext");
			return app;
		}
	}
}
