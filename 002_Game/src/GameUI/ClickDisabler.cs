using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Guards the laboratory's slots against double taps and taps while a server answer is awaited:
	/// a tap within a short time of the one before counts as a repeated tap (taps), and
	/// dataReceived is false from a request until its answer.
	/// </summary>
	public class ClickDisabler
	{
		private const float RepeatSeconds = 0.3f;

		private static ClickDisabler _instance;

		private float _lastClick = float.MinValue;

		public static ClickDisabler instance
		{
			get { return _instance ?? (_instance = new ClickDisabler()); }
		}

		/// <summary>
		/// The taps that followed the first one too closely (0 for a single tap).
		/// </summary>
		public int taps;

		/// <summary>
		/// Whether the last request has been answered.
		/// </summary>
		public bool dataReceived = true;

		public void Clicked()
		{
			taps = Time.unscaledTime - _lastClick < RepeatSeconds ? taps + 1 : 0;
			_lastClick = Time.unscaledTime;
		}
	}
}
