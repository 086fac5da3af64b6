using System;
using Solvovel.App.MVCS.Mediation;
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

		/// <summary>
		/// The trigger an inspector-wired event (a button's click) dispatches.
		/// </summary>
		public static IDisposable MapListener(this Game.SignalTrigger trigger, Action listener)
		{
			return trigger.OnDispatch.MapListener(listener);
		}

		/// <summary>
		/// The view's signal: what removes the listener is to be tied to the view (DisposeWith).
		/// </summary>
		public static IDisposable MapListener(this IView view, Signal signal, Action listener)
		{
			return signal.MapListener(listener);
		}

		public static IDisposable MapListener<T>(this IView view, Signal<T> signal, Action<T> listener)
		{
			return signal.MapListener(listener);
		}

		public static IDisposable MapListener<T, U>(this Signal<T, U> signal, Action<T, U> listener)
		{
			signal.AddListener(listener);
			return new DeferredDisposable(() => signal.RemoveListener(listener));
		}
	}
}
