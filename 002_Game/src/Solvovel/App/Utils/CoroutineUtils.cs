using System.Collections;
using UnityEngine;

namespace Solvovel.App.Utils
{
	/// <summary>
	/// Runs coroutines for code that has no behaviour of its own, on one hidden object that
	/// survives scene loads.
	/// </summary>
	public static class CoroutineUtils
	{
		private static CoroutineHost _host;

		private static CoroutineHost Host
		{
			get
			{
				if (_host == null)
				{
					var go = new GameObject("CoroutineUtils");
					Object.DontDestroyOnLoad(go);
					_host = go.AddComponent<CoroutineHost>();
				}
				return _host;
			}
		}

		/// <summary>
		/// Starts the routine; null starts nothing and gives null.
		/// </summary>
		public static Coroutine TryStart(this IEnumerator routine)
		{
			return routine != null ? Host.StartCoroutine(routine) : null;
		}

		/// <summary>
		/// Stops a routine started here; null is left alone.
		/// </summary>
		public static void TryStop(this Coroutine coroutine)
		{
			if (coroutine != null && _host != null)
				_host.StopCoroutine(coroutine);
		}

		/// <summary>
		/// Stops the running routine and starts the new one in its place.
		/// </summary>
		public static Coroutine Reset(IEnumerator routine, Coroutine running)
		{
			running.TryStop();
			return routine.TryStart();
		}

		private sealed class CoroutineHost : MonoBehaviour
		{
		}
	}
}
