using System;

namespace RestClient
{
	/// <summary>
	/// Stored data that can't be read back: its header isn't the one expected, or it is cut short.
	/// </summary>
	public class InvalidDataException : Exception
	{
		public InvalidDataException(string message) : base(message)
		{
		}
	}
}
