using Solvovel.App.Components.Links;

namespace Solvovel.App.Utils.Extensions
{
	public static class ChangeVisibleExtensions
	{
		/// <summary>
		/// Shows or hides the part; a missing part is left alone.
		/// </summary>
		public static void TrySetVisible(this IChangeVisible part, bool isVisible)
		{
			part.May(x => x.SetVisible(isVisible));
		}
	}
}
