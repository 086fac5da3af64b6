using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using UnityEngine;

namespace Solvovel.App.Utils.Extensions
{
	public static class ItemRendererExtensions
	{
		/// <summary>
		/// Shows the renderer with the data, or hides it when there is no data.
		/// </summary>
		public static void ActivateState<T>(this IItemRenderer<T> renderer, T data) where T : class
		{
			renderer.ActivateState(data != null, data);
		}

		/// <summary>
		/// Shows the renderer with the data while active, or hides it.
		/// </summary>
		public static void ActivateState<T>(this IItemRenderer<T> renderer, bool isActive, T data)
		{
			(renderer as IChangeVisible).May(x => x.SetVisible(isActive));
			if (isActive)
				renderer.SetData(data);
		}

		/// <summary>
		/// Enables or disables the behaviour; a missing one is left alone.
		/// </summary>
		public static void TryEnable(this Behaviour behaviour, bool enabled)
		{
			if (behaviour != null)
				behaviour.enabled = enabled;
		}
	}
}
