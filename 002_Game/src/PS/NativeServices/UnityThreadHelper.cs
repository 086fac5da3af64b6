using System;
using System.Collections.Generic;
using UnityEngine;

namespace PS.NativeServices
{
	/// <summary>
	/// Hands work from other threads to the main thread: EnsureHelper, called on the main thread,
	/// makes the object whose Update runs what was dispatched, in order.
	/// </summary>
	public sealed class UnityThreadHelper : MonoBehaviour
	{
		/// <summary>
		/// A thread-safe queue of actions for the main thread.
		/// </summary>
		public sealed class ActionDispatcher
		{
			private readonly Queue<Action> _actions = new Queue<Action>();

			public void Dispatch(Action action)
			{
				lock (_actions)
					_actions.Enqueue(action);
			}

			internal void RunPending()
			{
				while (true)
				{
					Action action;
					lock (_actions)
					{
						if (_actions.Count == 0)
							return;
						action = _actions.Dequeue();
					}
					try
					{
						action();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
		}

		private static UnityThreadHelper _helper;
		private static readonly ActionDispatcher _dispatcher = new ActionDispatcher();

		public static ActionDispatcher Dispatcher
		{
			get { return _dispatcher; }
		}

		public static void EnsureHelper()
		{
			if (_helper != null)
				return;
			var go = new GameObject("UnityThreadHelper");
			DontDestroyOnLoad(go);
			_helper = go.AddComponent<UnityThreadHelper>();
		}

		private void Update()
		{
			_dispatcher.RunPending();
		}
	}
}
