using System;
using Solvovel.App.Utils.DisposableManagement;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// An event kept in an asset, so one part of the game raises it and any other part that
	/// references the asset hears it.
	/// </summary>
	[CreateAssetMenu(menuName = "Events/Persistent Event", fileName = "Event")]
	public class PersistentEvent : ScriptableObject
	{
		public event Action Dispatched;

		public void Dispatch()
		{
			var dispatched = Dispatched;
			if (dispatched != null)
				dispatched();
		}

		/// <summary>
		/// Listens until the returned subscription is disposed.
		/// </summary>
		public IDisposable Subscribe(Action listener)
		{
			Dispatched += listener;
			return new DeferredDisposable(() => Dispatched -= listener);
		}
	}
}
