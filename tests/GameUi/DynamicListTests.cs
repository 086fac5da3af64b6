using System;
using Solvovel.App.Components;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Components.Links.DataGroup;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;
using Xunit;

namespace Tests.GameUi
{
	/// <summary>
	/// A dynamic data group gets its item views from the scroll adapter on its ScrollRect: laid out
	/// in a row, cleared when the data shrinks, scrolled to centre an item.
	/// </summary>
	public class DynamicListTests
	{
		public class LabelItem : TextLinks, IItemRenderer<string>, IDisposable
		{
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
			child.AddComponent<RectTransform>();
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		private static DynamicDataGroup<string, LabelItem> Row(out ScrollRect scroll)
		{
			var root = new GameObject("List");
			var viewport = root.AddComponent<RectTransform>();
			viewport.sizeDelta = new Vector2(250f, 100f);
			scroll = root.AddComponent<ScrollRect>();
			scroll.viewport = viewport;
			var parameters = root.AddComponent<DynamicScrollParams>();
			parameters.DefaultItemSize = 100f;
			parameters.contentSpacing = 10f;
			var content = Child(root, "Content");
			scroll.content = (RectTransform) content.transform;
			var template = Child(content, "#item");
			Child(template, "#label").AddComponent<Text>();
			var group = new DynamicDataGroup<string, LabelItem>();
			group.SetRoot(root.transform);
			return group;
		}

		[Fact]
		public void ItemsAreLaidInARowAndClearedWhenTheDataShrinks()
		{
			EngineLoop.Reset();
			ScrollRect scroll;
			var group = Row(out scroll);

			group.SetData(new[] { "a", "b", "c" });
			var first = group.Items[0];
			var third = group.Items[2];
			Assert.Equal(220f, ((RectTransform) third.Root).anchoredPosition.x, 3);
			Assert.Equal(320f, scroll.content.sizeDelta.x, 3);

			group.SetData(new[] { "x" });
			EngineLoop.RunFrame();

			Assert.Same(first, Assert.Single(group.Items));
			Assert.Equal("x", first.Label.text);
			Assert.Equal(1, third.Disposed);
			Assert.True(third.Root == null);
			Assert.Equal(100f, scroll.content.sizeDelta.x, 3);
		}

		[Fact]
		public void CentringAnItemScrollsItToTheViewportMiddle()
		{
			EngineLoop.Reset();
			ScrollRect scroll;
			var group = Row(out scroll);
			group.SetData(new[] { "a", "b", "c" });

			// Item 1 spans 110..210; its middle (160) sits at the 250-wide viewport's middle (125)
			// after 35 of the 70 units the row can scroll.
			group.CenterOn(1);

			Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
		}
	}
}
