// Stands in for StrangeIoC's strange.extensions.signal.api.IBaseSignal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.api
{
	/// <summary>
	/// A signal seen without its payload types.
	/// </summary>
	public interface IBaseSignal
	{
		/// <summary>
		/// The payload types, in the order Dispatch takes them.
		/// </summary>
		List<Type> GetTypes();
	}
}
