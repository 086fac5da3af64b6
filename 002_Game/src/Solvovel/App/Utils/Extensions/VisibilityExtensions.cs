using System;
using Solvovel.App.Components.Links;

namespace Solvovel.App.Utils.Extensions
{
	public static class VisibilityExtensions
	{
		/// <summary>
		/// Shows or hides the part; a part that is shown is then set up with the action.
		/// </summary>
		public static void VisibleWith<T>(this T part, bool visible, Action<T> setup) where T : IChangeVisible
		{
			part.SetVisible(visible);
			if (visible)
				setup(part);
		}

		/// <summary>
		/// Shows or hides the part; a part that is shown is then set up with the action and the argument.
		/// </summary>
		public static void VisibleWith<T, TArg>(this T part, bool visible, Action<T, TArg> setup, TArg arg) where T : IChangeVisible
		{
			part.SetVisible(visible);
			if (visible)
				setup(part, arg);
		}
	}
}
