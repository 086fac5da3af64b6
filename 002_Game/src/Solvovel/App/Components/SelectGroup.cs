/*
 * Keeps at most one selected item among those registered, toggling SetSelection on the old and new
 * items and then dispatching OnSelect.
 */
using System.Collections.Generic;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;

namespace Solvovel.App.Components
{
	public class SelectGroup<T> where T : class, ISelectable
	{
		public readonly Signal<T> OnSelect = new Signal<T>();

		private readonly List<T> _registered = new List<T>();
		private T _current;

		public void Register(T selectable)
		{
			if (_registered.Contains(selectable))
				return;
			_registered.Add(selectable);
		}

		public void Select(T selectable)
		{
			// Unregistered items and the current selection are ignored, so OnSelect fires only on
			// a real change.
			var isNotValid = !_registered.Contains(selectable);
			isNotValid |= selectable.Equals(_current);
			if (isNotValid) return;

			if (_current != null)
			{
				_current.SetSelection(false);
			}
			_current = selectable;
			_current.SetSelection(true);
			OnSelect.Dispatch(_current);
		}

		public void Select(System.Predicate<T> matchFunc)
		{
			// List.Find returns null when nothing matches.
			var item = _registered.Find(matchFunc);
			item.May(Select);
		}

		public T Current => _current;
	}
}
