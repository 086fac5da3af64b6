using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Common
{
	/// <summary>
	/// Pool, where elements are always added to end.
	/// </summary>
	[Serializable]
	public class ElementsPool<T> where T : Component
	{
		[SerializeField]
		private T _elementProto;

		[SerializeField]
		private Transform _parent;

		private readonly List<T> _elements = new List<T>();
		private readonly Stack<T> _pool = new Stack<T>();


		public IEnumerable<T> Elements { get { return _elements; } }


		/// <summary>
		/// Returns null when no prototype is set. Reuse takes the most recently released element;
		/// otherwise a new one is instantiated under _parent.
		/// </summary>
		public T Retain()
		{
			if (_elementProto == null)
			{
				return null;
			}

			var element = _pool.Count > 0 ? _pool.Pop() : GameObject.Instantiate(_elementProto, _parent);
			// With 3 elements retained, the new one gets sibling index 3, keeping active elements
			// first in order.
			element.transform.SetSiblingIndex(_elements.Count); // to add to last elements
			element.gameObject.SetActive(true);

			_elements.Add(element);
			return element;
		}

		/// <summary>
		/// Returns true if element successfully released; false otherwise, when was not found.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public bool Release(T element)
		{
			var isRemoved = _elements.Remove(element);
			if (!isRemoved)
			{
				return false;
			}

			element.gameObject.SetActive(false);
			// Inactive pooled elements go to the end so active ones stay in front.
			element.transform.SetAsLastSibling();
			_pool.Push(element);

			return true;
		}

		/// <summary>
		/// Releases all retained elements
		/// </summary>
		public void Clear()
		{
			// Unlike Release, this does not reorder siblings; Retain fixes the index on reuse.
			var elementsCount = _elements.Count;
			for (int i = 0, cnt = elementsCount; i < cnt; i++)
			{
				_pool.Push(_elements[i]);
				_elements[i].gameObject.SetActive(false);
			}

			_elements.Clear();
		}
	}
}
