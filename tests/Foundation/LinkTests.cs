/*
 * Checks that an object's links under a marked child are created once and then reused. They are
 * rooted at that child, find its marked descendants and can hide it, and a name with no matching
 * child gives null.
 */
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Xunit;

namespace Tests.Foundation
{
	/// <summary>
	/// A view's links (LinkNode) reached from its object.
	/// </summary>
	public class LinkTests
	{
		[Fact]
		public void ObjectFindsMarkedChildLinksAndHidingThemDeactivatesTheChild()
		{
			EngineLoop.Reset();
			var view = new GameObject("View");
			var panel = new GameObject("#panel");
			panel.transform.SetParent(view.transform);
			new GameObject("#label").transform.SetParent(panel.transform);

			var links = view.RequireLinks<LinkNode>("#panel");
			links.SetVisible(false);

			Assert.Same(links, view.RequireLinks<LinkNode>("#panel"));
			Assert.Same(panel.transform, links.Root);
			Assert.NotNull(links.GetGameObject("#label"));
			Assert.False(panel.activeSelf);
			Assert.Null(view.RequireLinks<LinkNode>("#missing"));
		}
	}
}
