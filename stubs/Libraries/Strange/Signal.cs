// Stands in for StrangeIoC's strange.extensions.signal.impl.Signal and its generic forms.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	/// <summary>
	/// A signal without payload.
	/// </summary>
	public class Signal : BaseSignal
	{
		private readonly List<Action> _listeners = new List<Action>();

		public void AddListener(Action callback)
		{
			AddUnique(_listeners, callback);
		}

		public void RemoveListener(Action callback)
		{
			_listeners.Remove(callback);
		}

		/// <summary>
		/// Calls the listeners, then the base listeners with an empty payload.
		/// </summary>
		public void Dispatch()
		{
			Call(_listeners, x => x());
			Dispatch(new object[0]);
		}
	}

	/// <summary>
	/// A signal with one payload value.
	/// </summary>
	public class Signal<T> : BaseSignal
	{
		private readonly List<Action<T>> _listeners = new List<Action<T>>();

		public void AddListener(Action<T> callback)
		{
			AddUnique(_listeners, callback);
		}

		public void RemoveListener(Action<T> callback)
		{
			_listeners.Remove(callback);
		}

		public void Dispatch(T type1)
		{
			Call(_listeners, x => x(type1));
			Dispatch(new object[] { type1 });
		}

		public override List<Type> GetTypes()
		{
			return new List<Type> { typeof(T) };
		}
	}

	/// <summary>
	/// A signal with two payload values.
	/// </summary>
	public class Signal<T, U> : BaseSignal
	{
		private readonly List<Action<T, U>> _listeners = new List<Action<T, U>>();

		public void AddListener(Action<T, U> callback)
		{
			AddUnique(_listeners, callback);
		}

		public void RemoveListener(Action<T, U> callback)
		{
			_listeners.Remove(callback);
		}

		public void Dispatch(T type1, U type2)
		{
			Call(_listeners, x => x(type1, type2));
			Dispatch(new object[] { type1, type2 });
		}

		public override List<Type> GetTypes()
		{
			return new List<Type> { typeof(T), typeof(U) };
		}
	}

	/// <summary>
	/// A signal with three payload values.
	/// </summary>
	public class Signal<T, U, V> : BaseSignal
	{
		private readonly List<Action<T, U, V>> _listeners = new List<Action<T, U, V>>();

		public void AddListener(Action<T, U, V> callback)
		{
			AddUnique(_listeners, callback);
		}

		public void RemoveListener(Action<T, U, V> callback)
		{
			_listeners.Remove(callback);
		}

		public void Dispatch(T type1, U type2, V type3)
		{
			Call(_listeners, x => x(type1, type2, type3));
			Dispatch(new object[] { type1, type2, type3 });
		}

		public override List<Type> GetTypes()
		{
			return new List<Type> { typeof(T), typeof(U), typeof(V) };
		}
	}
}
