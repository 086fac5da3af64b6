// Stands in for StrangeIoC's strange.extensions.signal.impl.BaseSignal.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
	/// <summary>
	/// Holds the listeners that take any signal with its payload as an object array; each typed
	/// Dispatch ends here.
	/// </summary>
	public class BaseSignal : IBaseSignal
	{
		private readonly List<Action<IBaseSignal, object[]>> _baseListeners = new List<Action<IBaseSignal, object[]>>();

		/// <summary>
		/// A listener already added is not added twice.
		/// </summary>
		public void AddListener(Action<IBaseSignal, object[]> callback)
		{
			if (!_baseListeners.Contains(callback))
			{
				_baseListeners.Add(callback);
			}
		}

		/// <summary>
		/// Calls the base listeners in the order they were added. A listener removed during the
		/// dispatch is still called this time.
		/// </summary>
		public void Dispatch(object[] args)
		{
			foreach (var listener in _baseListeners.ToArray())
			{
				listener(this, args);
			}
		}

		public virtual List<Type> GetTypes()
		{
			return new List<Type>();
		}

		/// <summary>
		/// Calls the typed listeners from a copy, so they may add or remove listeners meanwhile.
		/// </summary>
		protected static void Call<TListener>(List<TListener> listeners, Action<TListener> call)
		{
			foreach (var listener in listeners.ToArray())
			{
				call(listener);
			}
		}

		protected static void AddUnique<TListener>(List<TListener> listeners, TListener callback)
		{
			if (!listeners.Contains(callback))
			{
				listeners.Add(callback);
			}
		}
	}
}
