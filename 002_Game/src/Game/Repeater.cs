namespace Game
{
	/// <summary>
	/// Backoff for retries: NextTimeout gives the waits in turn and keeps giving the last one;
	/// Finished tells that every wait has been given. Without a list the waits double from 1 s to 32 s.
	/// </summary>
	public class Repeater
	{
		private static readonly float[] _defaultTimeouts = { 1f, 2f, 4f, 8f, 16f, 32f };

		private readonly float[] _timeouts;
		private int _next;

		public Repeater(params float[] timeouts)
		{
			_timeouts = timeouts != null && timeouts.Length > 0 ? timeouts : _defaultTimeouts;
		}

		public bool Finished
		{
			get { return _next >= _timeouts.Length; }
		}

		public float NextTimeout()
		{
			var timeout = _timeouts[_next < _timeouts.Length ? _next : _timeouts.Length - 1];
			if (_next < _timeouts.Length)
				_next++;
			return timeout;
		}

		/// <summary>
		/// Starts again from the first wait.
		/// </summary>
		public void Reset()
		{
			_next = 0;
		}
	}
}
