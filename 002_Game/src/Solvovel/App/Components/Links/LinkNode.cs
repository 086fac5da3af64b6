/*
 * Indexes a transform hierarchy by name paths so that UI parts can be found by string keys.
 * SetRoot walks the hierarchy. Only objects whose names start with '#' become nodes, and each node
 * is stored in a flat dictionary under the concatenated names from the root down. Component and
 * nested-link lookups go through that dictionary and are cached per key. Lookups for nodes whose
 * transform has been destroyed drop the entry and fail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Solvovel.App.Utils.Extensions;
using UnityEngine;

namespace Solvovel.App.Components.Links
{
	public class LinkNode : IChangeVisible
	{
		/// <summary>
		/// One '#'-named object in the tree. Children holds its nearest '#'-named descendants.
		/// </summary>
		private class TraverseNode
		{
			public string Id;
			public Transform Root;
			public List<TraverseNode> Children = new List<TraverseNode>();
		}

		private const char Separator = '#';
		public const string RootKey = "";

		private TraverseNode _node;
		/// <summary>
		/// Maps a full key to its node. For example, "#whats-up-button" with child "#label" is
		/// stored as "#whats-up-button#label". Dictionary.Add throws if two paths produce the same
		/// key.
		/// </summary>
		private readonly Dictionary<string, TraverseNode> _flatNodes = new Dictionary<string, TraverseNode>();
		/// <summary>
		/// Holds every object found under a key, such as components of different types or nested
		/// links. TryGetByCache returns the first one that matches the requested type.
		/// </summary>
		private readonly Dictionary<string, List<object>> _componentsCache = new Dictionary<string, List<object>>();

		public Transform Root => _node.May(x => x.Root);

		protected virtual void OnInitialize()
		{
		}

		public LinkNode SetRoot(Transform root)
		{
			// The tree must exist before OnInitialize runs, because subclass hooks look parts up
			// by key.
			CreateReferenceTree(root);
			OnInitialize();
			return this;
		}

		public GameObject GetGameObject(params string[] references)
		{
			// Keys are tried in order, and the first one that resolves to an object wins.
			foreach (var reference in references)
			{
				var gameObject = GetGameObject(reference);
				if (gameObject != null)
					return gameObject;
			}
			return null;
		}

		public GameObject GetGameObject(string reference)
		{
			TraverseNode selectedChild;
			if (GetNode(reference, out selectedChild))
			{
				return selectedChild.Root.gameObject;
			}
			return null;
		}

		public T GetComponent<T>(params string[] references) where T : Component
		{
			foreach (var reference in references)
			{
				var component = GetComponent<T>(reference);
				if (component != null)
					return component;
			}
			return null;
		}

		public T GetComponent<T>(string reference) where T : Component
		{
			return RequestComponent<T>(reference, false);
		}

		public T RequireComponent<T>(string reference) where T : Component
		{
			return RequestComponent<T>(reference, true);
		}

		public T RequireLinks<T>(params string[] references) where T : LinkNode, new()
		{
			foreach (var reference in references)
			{
				var links = RequireLinks<T>(reference);
				if (links != null)
					return links;
			}
			return null;
		}

		/// <summary>
		/// The nested LinkNode sees only this node's subtree and keys relative to it. It is built
		/// once per key and then served from the cache.
		/// </summary>
		public T RequireLinks<T>(string reference) where T : LinkNode, new()
		{
			T refValue;
			if (TryGetByCache(reference, out refValue))
				return refValue;
			TraverseNode node;
			if (!_flatNodes.TryGetValue(reference, out node))
				return null;
			refValue = CreateNestedNodeLinks<T>(node);
			AddToCache(reference, refValue);
			return refValue;
		}

		public void SetVisible(bool isVisible)
		{
			Root.TrySetActive(isVisible);
		}

		private T RequestComponent<T>(string reference, bool require) where T : Component
		{

			T refValue;
			if (!TryGetByCache(reference, out refValue))
			{
				TraverseNode selectedChild;
				if (!GetNode(reference, out selectedChild))
					return refValue;
				refValue = selectedChild.Root.GetComponent<T>();
				// In require mode a missing component is added to the node's object instead of
				// returning null.
				if (require && refValue == null)
					refValue = selectedChild.Root.gameObject.AddComponent<T>();
				AddToCache(reference, refValue);
			}
			else
			{
				// Destroyed before GC collects
				if (refValue == null)
					_componentsCache[reference].RemoveAll(x => x == null || (x is UnityEngine.Object && (UnityEngine.Object) x == null));
			}
			return refValue;
		}

		private bool GetNode(string reference, out TraverseNode selectedChild)
		{
			if (_flatNodes.TryGetValue(reference, out selectedChild))
			{
				// The implicit Unity bool is false for a destroyed transform, so the stale entry
				// is removed.
				if (!selectedChild.Root)
				{
					_flatNodes.Remove(reference);
					return false;
				}
				return true;
			}
			return false;
		}

		private void SetCachedRefs(TraverseNode node)
		{
			// The copied node has an empty id, so keys in the nested instance start at this node.
			// For example, the "#whats-up-button" subtree stores its child as "#label". The child
			// node objects are shared with the parent tree.
			_node = new TraverseNode {Id = string.Empty, Children = node.Children, Root = node.Root};
			CreateFlatNodes(_node);
			OnInitialize();
		}

		private void CreateReferenceTree(Transform root)
		{
			_node = new TraverseNode {Id = string.Empty, Root = root};
			TraverseGameObject(root, _node, true);
			CreateFlatNodes(_node);
		}

		private void CreateFlatNodes(TraverseNode node)
		{
			TraverseNodes(node, new StringBuilder());
		}

		private void TraverseNodes(TraverseNode node, StringBuilder builder)
		{
			// The builder holds the key path down to this node. After each child returns, the
			// child's id is cut from the end, which restores the parent's path for the next
			// sibling.
			var reference = builder.Append(node.Id).ToString();
			_flatNodes.Add(reference, node);
			var count = node.Children.Count;
			for (int i = 0; i < count; i++)
			{
				var child = node.Children[i];
				var idLength = child.Id.Length;
				TraverseNodes(child, builder);
				builder.Remove(builder.Length - idLength, idLength);
			}
		}

		[Conditional("UNITY_EDITOR")]
		private void CheckNode(string id)
		{
			if (_flatNodes.ContainsKey(id))
				throw new ArgumentException("Duplicated node keys: " + id);
		}

		private void TraverseGameObject(Component go, TraverseNode node, bool isInitialNode)
		{
			if (!isInitialNode)
			{
				var name = go.name;
				// Objects without a leading '#' are not stored, but their descendants are still
				// walked and attached to the nearest '#' ancestor.
				if (name[0] == Separator)
				{
					var childNode = new TraverseNode {Id = name, Root = go.transform};
					node.Children.Add(childNode);
					node = childNode;
				}
			}

			var count = go.transform.childCount;
			for (var i = 0; i < count; i++)
			{
				var child = go.transform.GetChild(i);
				TraverseGameObject(child, node, false);
			}
		}

		private T CreateNestedNodeLinks<T>(TraverseNode nestedRoot) where T : LinkNode, new()
		{
			var links = new T();
			links.SetCachedRefs(nestedRoot);
			return links;
		}

		private void AddToCache(string reference, object component)
		{
			List<object> cacheList;
			if (!_componentsCache.TryGetValue(reference, out cacheList))
			{
				cacheList = new List<object>();
				_componentsCache.Add(reference, cacheList);
			}
			cacheList.Add(component);
		}

		/// <summary>
		/// Entries are checked with an is-test, so a cached null or an object of another type is
		/// skipped.
		/// </summary>
		private bool TryGetByCache<T>(string reference, out T refValue)
		{
			refValue = default(T);
			List<object> componentsCache;
			if (_componentsCache.TryGetValue(reference, out componentsCache))
			{
				for (int i = 0; i < componentsCache.Count; i++)
				{
					var component = componentsCache[i];
					if (component is T)
					{
						refValue = (T) component;
						return true;
					}
				}
			}
			return false;
		}
	}
}
