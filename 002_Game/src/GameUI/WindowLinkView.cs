using Solvovel.App.Components.Links;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A popup window with linked children that mediators serve (see WindowView); its children are
	/// reached by their marked references.
	/// </summary>
	public class WindowLinkView : WindowView
	{
		protected T RequireLinks<T>(params string[] references) where T : LinkNode, new()
		{
			return _.RequireLinks<T>(references);
		}

		protected T GetComponent<T>(string reference) where T : Component
		{
			return _.GetComponent<T>(reference);
		}

		protected GameObject GetGameObject(string reference)
		{
			return _.GetGameObject(reference);
		}
	}
}
