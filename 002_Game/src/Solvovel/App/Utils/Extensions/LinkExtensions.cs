using System.Runtime.CompilerServices;
using Solvovel.App.Components.Links;
using UnityEngine;

namespace Solvovel.App.Utils.Extensions
{
	public static class LinkExtensions
	{
		private static readonly ConditionalWeakTable<GameObject, LinkNode> _links = new ConditionalWeakTable<GameObject, LinkNode>();

		/// <summary>
		/// The links of the object's child marked with the reference (see LinkNode), or null when
		/// there is no such child. The object's own links are built on the first call and kept.
		/// </summary>
		public static T RequireLinks<T>(this GameObject gameObject, string reference) where T : LinkNode, new()
		{
			return LinksOf(gameObject).RequireLinks<T>(reference);
		}

		/// <summary>
		/// The component of the object's child marked with the reference, or null.
		/// </summary>
		public static T GetComponent<T>(this GameObject gameObject, string reference) where T : Component
		{
			return LinksOf(gameObject).GetComponent<T>(reference);
		}

		/// <summary>
		/// The object's child marked with the reference, or null.
		/// </summary>
		public static GameObject GetGameObject(this GameObject gameObject, string reference)
		{
			return LinksOf(gameObject).GetGameObject(reference);
		}

		private static LinkNode LinksOf(GameObject gameObject)
		{
			LinkNode links;
			if (!_links.TryGetValue(gameObject, out links))
			{
				links = new LinkNode().SetRoot(gameObject.transform);
				_links.Add(gameObject, links);
			}
			return links;
		}

		public static T RequireLinks<T>(this Component component, string reference) where T : LinkNode, new()
		{
			return component.gameObject.RequireLinks<T>(reference);
		}
	}
}
