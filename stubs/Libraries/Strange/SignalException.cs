// Stands in for StrangeIoC's strange.extensions.signal.impl.SignalException and SignalExceptionType.
using System;

namespace strange.extensions.signal.impl
{
	public enum SignalExceptionType
	{
		COMMAND_VALUE_NOT_FOUND,
		COMMAND_VALUE_CONFLICT,
		COMMAND_NULL_INJECTION
	}

	/// <summary>
	/// A fault in mapping a signal's payload; Type tells which.
	/// </summary>
	public class SignalException : Exception
	{
		public SignalException(string message, SignalExceptionType exceptionType) : base(message)
		{
			Type = exceptionType;
		}

		public SignalExceptionType Type { get; private set; }
	}
}
