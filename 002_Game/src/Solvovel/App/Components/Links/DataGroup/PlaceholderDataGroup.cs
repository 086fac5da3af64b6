/*
 * Item groups whose renderers are parented under fixed placeholder transforms. The placeholders
 * are either the root's direct children or the list on a PredefinedItems component.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Solvovel.App.Components.Links;
using UnityEngine;

namespace Solvovel.App.Components.Links.DataGroup
{
	/// <summary>
	/// Base for renderers that are LinkNode trees and take one data value through SetData.
	/// </summary>
	public abstract class LinkItemRenderer<TData> : LinkNode, IItemRenderer<TData>
	{
		public abstract void SetData(TData data);
	}

	public class PlaceholderDataGroup<TData, TItem> : DataGroup<TData, TItem>
		where TItem : LinkNode, IItemRenderer<TData>, IChangeVisible, new()
	{
		protected readonly List<Transform> _placeHolders = new List<Transform>();

		protected override void InitializeItemViewBase()
		{
			base.InitializeItemViewBase();
			var childCount = Root.childCount;
			for (int i = 0; i < childCount; i++)
			{
				// Child order sets the placeholder order, so item index i lands under the root's
				// i-th child.
				var placeholder = Root.GetChild(i);
				_placeHolders.Add(placeholder);
			}
		}

		protected override TItem RequireItem(int itemIndex)
		{
			if (itemIndex >= _placeHolders.Count)
				throw new ArgumentException("Not enough placeholders!");
			var placeHolder = _placeHolders[itemIndex];
			var item = base.RequireItem(itemIndex);

			// worldPositionStays false keeps the item's local position, rotation and scale
			// relative to its new placeholder.
			item.Root.SetParent(placeHolder, false);
			return item;
		}
	}

	public class PredefinedDataGroup<TData, TItem> : ConstDataGroup<TData, TItem>
		where TItem : LinkNode, IItemRenderer<TData>, IChangeVisible, new()
	{
		protected override void InitializeItemViewBase()
		{
			// The root must carry PredefinedItems. These placeholders come from its list rather
			// than from the root's children, and each one starts hidden.
			var items = GetComponent<PredefinedItems>(string.Empty);
			_placeHolders.AddRange(items.Items);
			_placeHolders.ForEach(x => x.gameObject.SetActive(false));
		}
	}

	public class PredefinedItems : MonoBehaviour
	{
		[SerializeField, UsedImplicitly]
		public Transform[] Items;
	}
}
