using System;
using System.Collections;
using UnityEngine;

namespace Solvovel.App.Utils
{
	/// <summary>
	/// Routines that call back after a wait or tick a countdown to a server time (Unix milliseconds).
	/// </summary>
	public static class TimerUtils
	{
		public static IEnumerator WaitFor(float seconds, Action onDone)
		{
			yield return new WaitForSeconds(seconds);
			onDone();
		}

		/// <summary>
		/// Calls back once the server clock reaches the time.
		/// </summary>
		public static IEnumerator WaitUntil(long serverTime, Action onDone)
		{
			while (ServerTimeUtils.currentServerTime < serverTime)
				yield return new WaitForSecondsRealtime(ServerTimeUtils.GetDeltaTimeInSec(serverTime));
			onDone();
		}

		/// <summary>
		/// Gives the whole seconds left to the server time at once and then every second, and calls
		/// onFinish when none are left.
		/// </summary>
		public static IEnumerator UpdateUntil(long serverTime, Action<long> onTick, Action onFinish)
		{
			while (true)
			{
				var millisecondsLeft = serverTime - ServerTimeUtils.currentServerTime;
				var secondsLeft = (millisecondsLeft + 999) / 1000;
				if (secondsLeft <= 0)
					break;
				onTick(secondsLeft);
				// Waits to the next whole second left.
				yield return new WaitForSecondsRealtime((millisecondsLeft - (secondsLeft - 1) * 1000) / 1000f);
			}
			onFinish();
		}

		/// <summary>
		/// Stops the given countdown and starts a new one in its place.
		/// </summary>
		public static void UpdateUntil(ref Coroutine routine, long serverTime, Action<long> onTick, Action onFinish)
		{
			routine = CoroutineUtils.Reset(UpdateUntil(serverTime, onTick, onFinish), routine);
		}
	}
}
