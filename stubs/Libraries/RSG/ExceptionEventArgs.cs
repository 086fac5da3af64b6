// Stands in for RSG's ExceptionEventArgs.
using System;

namespace RSG
{
	/// <summary>
	/// Carries a rejection that no handler took, for Promise.UnhandledException.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		internal ExceptionEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}
