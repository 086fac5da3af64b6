using System;
using Solvovel.App.Utils.DisposableManagement;
using strange.extensions.signal.impl;
using UnityEngine.Events;

namespace Solvovel.App.Utils.Extensions
{
	/// <summary>
	/// Adds a listener to an event or signal and returns what removes it again when disposed.
	/// </summary>
	public static class ListenerExtensions
	{
		public static IDisposable MapListener(this UnityEvent unityEvent, UnityAction listener)
		{
			unityEvent.AddListener(listener);
			return new DeferredDisposable(() => unityEvent.RemoveListener(listener));
		}

		public static IDisposable MapListener<T>(this UnityEvent<T> unityEvent, UnityAction<T> listener)
		{
			unityEvent.AddListener(listener);
			return new DeferredDisposable(() => unityEvent.RemoveListener(listener));
		}

		public static IDisposable MapListener(this Signal signal, Action listener)
		{
			signal.AddListener(listener);
			return new DeferredDisposable(() => signal.RemoveListener(listener));
		}

		public static IDisposable MapListener<T>(this Signal<T> signal, Action<T> listener)
		{
			signal.AddListener(listener);
			return new DeferredDisposable(() => signal.RemoveListener(listener));
		}

		public static IDisposable MapListener<T, U>(this Signal<T, U> signal, Action<T, U> listener)
		{
			signal.AddListener(listener);
			return new DeferredDisposable(() => signal.RemoveListener(listener));
		}
	}
}
