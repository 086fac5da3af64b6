/*
 * Exercises three kinds of data group, using LabelItem renderers that write their string into a
 * Text label. DataGroup clones an "#item" template for each element and hides the template. It
 * reuses existing items from the front and disposes and destroys the extras. PlaceholderDataGroup
 * puts item i under the root's i-th child. PredefinedDataGroup binds to transforms listed in a
 * PredefinedItems component and hides unused ones instead of disposing them.
 */
using System;
using System.Collections.Generic;
using Solvovel.App.Components;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Components.Links.DataGroup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mvcs
{
	/// <summary>
	/// Data groups: one item renderer per data element, made from the "#item" template or put on
	/// placeholders.
	/// </summary>
	public class DataGroupTests
	{
		/// <summary>
		/// An item that shows its string in its label and counts its disposals.
		/// </summary>
		public class LabelItem : TextLinks, IItemRenderer<string>, IDisposable
		{
			/// <summary>
			/// Counts Dispose calls, so a test can tell whether a removed item was disposed, and
			/// how often.
			/// </summary>
			public int Disposed;

			public void SetData(string data)
			{
				Label.text = data;
			}

			public void Dispose()
			{
				Disposed++;
			}
		}

		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		/// <summary>
		/// Makes a view with a "#label" child holding a Text; the tests later read that Text
		/// through the item's Label.
		/// </summary>
		private static GameObject ItemView(GameObject parent, string name)
		{
			var item = Child(parent, name);
			Child(item, "#label").AddComponent<Text>();
			return item;
		}

		[Fact]
		public void SetDataRendersOneItemPerElementAndReusesOrRemovesItemsAsTheDataChanges()
		{
			EngineLoop.Reset();
			var root = new GameObject("Group");
			var content = Child(root, "Content");
			var template = ItemView(content, "#item");
			var group = new DataGroup<string, LabelItem>();
			group.SetRoot(root.transform);
			var setUp = new List<LabelItem>();
			// The callback runs once per newly made item; three are made, and shrinking to one
			// makes none, so the count stays 3.
			group.SetupItem(setUp.Add);

			group.SetData(new[] { "a", "b", "c" });
			var first = group.Items[0];
			var third = group.Items[2];
			group.SetData(new[] { "x" });
			// A frame is run so that the deferred destruction of removed items' objects takes
			// effect before the checks.
			EngineLoop.RunFrame();

			Assert.False(template.activeSelf);
			Assert.Equal(3, setUp.Count);
			// The group went from ["a","b","c"] to ["x"]: the first item is kept and relabelled,
			// and the other two are removed.
			Assert.Same(first, Assert.Single(group.Items));
			Assert.Equal("x", first.Label.text);
			Assert.Same(content.transform, first.Root.parent);
			Assert.Equal(1, third.Disposed);
			// Unity's overloaded == reports a destroyed object as null, which is why == is used
			// here rather than Assert.Null.
			Assert.True(third.Root == null);
			Assert.Equal(new[] { "x" }, group.Data);
		}

		[Fact]
		public void AGroupWithoutItemTemplateCannotMakeItems()
		{
			EngineLoop.Reset();
			var group = new DataGroup<string, LabelItem>();
			group.SetRoot(new GameObject("Group").transform);

			// The root has no "#item" child, so the first SetData has no template and throws
			// InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => group.SetData(new[] { "a" }));
		}

		[Fact]
		public void PlaceholderGroupPutsItemIOnPlaceholderIAndThrowsPastTheLast()
		{
			EngineLoop.Reset();
			var root = new GameObject("Group");
			var slot0 = Child(root, "Slot0");
			var slot1 = Child(root, "Slot1");
			// Only Slot0 holds an "#item", yet item 1 still ends up under Slot1.
			ItemView(slot0, "#item");
			var group = new PlaceholderDataGroup<string, LabelItem>();
			group.SetRoot(root.transform);

			group.SetData(new[] { "a", "b" });

			Assert.Same(slot0.transform, group.Items[0].Root.parent);
			Assert.Same(slot1.transform, group.Items[1].Root.parent);
			Assert.Equal("b", group.Items[1].Label.text);
			// Three elements for two placeholders throws ArgumentException.
			Assert.Throws<ArgumentException>(() => group.SetData(new[] { "a", "b", "c" }));
		}

		[Fact]
		public void PredefinedGroupRendersOnItsOwnItemsAndHidesTheOnesLeftWithoutData()
		{
			EngineLoop.Reset();
			var root = new GameObject("Group");
			var items = new[] { ItemView(root, "#tab0"), ItemView(root, "#tab1") };
			root.AddComponent<PredefinedItems>().Items = new[] { items[0].transform, items[1].transform };
			var group = new PredefinedDataGroup<string, LabelItem>();
			group.SetRoot(root.transform);

			group.SetData(new[] { "a", "b" });
			var second = group.Items[1];
			group.SetData(new[] { "c" });
			// The data goes ["a","b"] → ["c"] → ["d","e"], and the second item object survives the
			// shrink and comes back showing "e".
			group.SetData(new[] { "d", "e" });

			Assert.Same(items[0].transform, group.Items[0].Root);
			Assert.Same(second, group.Items[1]);
			Assert.Equal("e", second.Label.text);
			Assert.True(items[1].activeSelf);
			// Shrinking to one element hides tab1's object but never disposes its item.
			group.SetData(new[] { "f" });
			Assert.False(items[1].activeSelf);
			Assert.Equal(0, second.Disposed);
		}
	}
}
