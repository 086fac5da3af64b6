namespace Game.Requests
{
	public static class Request
	{
		/// <summary>
		/// Stops the request, so it calls back no more, and clears the reference; null is left as it is.
		/// </summary>
		public static void Stop<T>(ref T request) where T : class, IRequest
		{
			if (request != null)
			{
				request.Stop();
				request = null;
			}
		}
	}
}
