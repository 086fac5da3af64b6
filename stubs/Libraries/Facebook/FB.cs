// Stands in for the Facebook SDK for Unity (Facebook.Unity.FB): it initializes, nobody is ever logged in, and no app event is sent.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	/// <summary>
	/// Static members only; not static so that Facebook.FB can carry them under the older name.
	/// </summary>
	public class FB
	{
		protected FB()
		{
		}

		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// No one signs in to Facebook here.
		/// </summary>
		public static bool IsLoggedIn
		{
			get { return false; }
		}

		/// <summary>
		/// Initializes at once and calls onInitComplete; the game is never hidden, so onHideUnity
		/// is not called.
		/// </summary>
		public static void Init(Action onInitComplete, Action<bool> onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
			CheckInitialized();
		}

		/// <summary>
		/// Nothing is sent: no analytics service is reachable here.
		/// </summary>
		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			CheckInitialized();
		}

		/// <summary>
		/// Nothing is sent: no analytics service is reachable here.
		/// </summary>
		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			CheckInitialized();
		}

		/// <summary>
		/// The SDK refuses calls before Init.
		/// </summary>
		private static void CheckInitialized()
		{
			if (!IsInitialized)
				throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");
		}
	}
}

namespace Facebook
{
	/// <summary>
	/// FB under the namespace older files import.
	/// </summary>
	public sealed class FB : Facebook.Unity.FB
	{
	}
}
