// Stands in for Unity's Transform: the hierarchy of game objects (parent, children, sibling order, Find).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		[NonSerialized]
		private Transform _parent;
		[NonSerialized]
		private List<Transform> _children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= _children.Count)
				throw new UnityException("Transform child out of bounds");
			return _children[index];
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>Moves this transform under another one (null: to the root); activation follows the new parent.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == _parent)
				return;
			bool wasActive = gameObject.activeInHierarchy;
			var world = worldPositionStays ? CaptureWorld() : null;
			SetParentSilently(parent);
			if (world != null)
				RestoreWorld(world);
			if (wasActive != gameObject.activeInHierarchy)
				EngineLoop.ActivationChanged(gameObject, !wasActive);
		}

		internal void SetParentSilently(Transform parent)
		{
			if (_parent != null)
				_parent._children.Remove(this);
			_parent = parent;
			if (parent != null)
				parent._children.Add(this);
		}

		internal void TakeHierarchyFrom(Transform other)
		{
			_parent = other._parent;
			_children = other._children;
			if (_parent != null)
				_parent._children[_parent._children.IndexOf(other)] = this;
			foreach (var child in _children)
				child._parent = this;
			CopyLocalFrom(other);
		}

		internal void DetachChild(Transform child)
		{
			_children.Remove(child);
		}

		public int GetSiblingIndex()
		{
			// A root transform always reports 0 here; Unity reports its place among the scene's
			// root objects.
			return _parent == null ? 0 : _parent._children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			// On a root transform this does nothing; Unity reorders it among the scene's root
			// objects.
			if (_parent == null)
				return;
			var siblings = _parent._children;
			siblings.Remove(this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public bool IsChildOf(Transform parent)
		{
			for (var t = this; t != null; t = t._parent)
			{
				if (t == parent)
					return true;
			}
			return false;
		}

		public void DetachChildren()
		{
			foreach (var child in _children.ToArray())
				child.SetParent(null);
		}

		/// <summary>Finds a child by name, or a descendant by a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			var current = this;
			foreach (var part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (var child in current._children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			// The loop runs over a copy of the children taken at the start; Unity's enumerator
			// reads the live children by index.
			return _children.ToArray().GetEnumerator();
		}
	}
}
