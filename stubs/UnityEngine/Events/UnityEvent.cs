// Stands in for Unity's UnityEvent and UnityEvent<T0>: listeners added from code (not copied by Instantiate) and the stored calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized]
		private List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		/// <summary>Removes every registration of the listener (the same method on the same target).</summary>
		public void RemoveListener(UnityAction call)
		{
			_listeners.RemoveAll(l => l == call);
		}

		public override void RemoveAllListeners()
		{
			_listeners.Clear();
		}

		/// <summary>Calls the stored calls, then the listeners as they were when Invoke began.</summary>
		public void Invoke()
		{
			InvokePersistent(new object[0]);
			foreach (var listener in _listeners.ToArray())
				listener();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized]
		private List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			_listeners.Add(call);
		}

		/// <summary>Removes every registration of the listener (the same method on the same target).</summary>
		public void RemoveListener(UnityAction<T0> call)
		{
			_listeners.RemoveAll(l => l == call);
		}

		public override void RemoveAllListeners()
		{
			_listeners.Clear();
		}

		/// <summary>Calls the stored calls, then the listeners as they were when Invoke began.</summary>
		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			foreach (var listener in _listeners.ToArray())
				listener(arg0);
		}
	}
}
