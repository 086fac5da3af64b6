using System;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace MVCS.Utils
{
	/// <summary>
	/// Maps a listener to a signal (or a button's click to a signal) for as long as its owner
	/// lives: the owner's disposal removes it.
	/// </summary>
	public static class MvcsUtils
	{
		public static void SetupSignal(this Signal signal, Action listener, object owner)
		{
			signal.MapListener(listener).DisposeWith(owner);
		}

		public static void SetupSignal<T>(this Signal<T> signal, Action<T> listener, object owner)
		{
			signal.MapListener(listener).DisposeWith(owner);
		}

		public static void SetupSignal<T, U>(this Signal<T, U> signal, Action<T, U> listener, object owner)
		{
			signal.MapListener(listener).DisposeWith(owner);
		}

		public static void SetupSignal<T, U, V>(this Signal<T, U, V> signal, Action<T, U, V> listener, object owner)
		{
			signal.AddListener(listener);
			new DeferredDisposable(() => signal.RemoveListener(listener)).DisposeWith(owner);
		}

		/// <summary>
		/// The button's clicks dispatch the view's signal.
		/// </summary>
		public static void SetupButton(this IView view, Button button, Signal signal)
		{
			button.onClick.MapListener(signal.Dispatch).DisposeWith(view);
		}
	}
}
