// Stands in for Unity's UnityEngine.Events: UnityEvent and its listener delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>Keeps the listeners added at run time, in order; Invoke calls those present when it starts.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized]
		private readonly List<Delegate> _listeners = new List<Delegate>();

		protected void AddDelegate(Delegate listener)
		{
			if (listener != null)
				_listeners.Add(listener);
		}

		protected void RemoveDelegate(Delegate listener)
		{
			int index = _listeners.LastIndexOf(listener);
			if (index >= 0)
				_listeners.RemoveAt(index);
		}

		public void RemoveAllListeners()
		{
			_listeners.Clear();
		}

		protected Delegate[] Listeners()
		{
			return _listeners.ToArray();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction call)
		{
			RemoveDelegate(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in Listeners())
				listener();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			RemoveDelegate(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> listener in Listeners())
				listener(arg0);
		}
	}
}
