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
			// A reset engine has destroyed the context's objects (its coroutine runner's provider)
			// without ending it: it is ended and begun anew.
			if (app.FindContext("ApplicationContext") != null && !UnityEngine.Object.FindObjectOfType<CoroutineApiProvider>())
				app.EndContext("ApplicationContext");
			if (app.FindContext("ApplicationContext") == null)
			{
				app.BeginContext("ApplicationContext");
				// The reset took the app's behaviour too; put back, the next reset ends the context again.
				var go = new UnityEngine.GameObject("AppMonoBehaviour");
				go.AddComponent<AppMonoBehaviour>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			return app;
		}
	}
}
