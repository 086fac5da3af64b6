using System;

namespace MVCS.Services.Happenings
{
	/// <summary>
	/// A happening's values read where there may be none.
	/// </summary>
	public static class HappeningExtensions
	{
		/// <summary>
		/// The selector's value of the happening; the type's default when there is no happening.
		/// </summary>
		public static TResult May<TResult>(this IHappening happening, Func<IHappening, TResult> selector)
		{
			return happening != null ? selector(happening) : default(TResult);
		}
	}
}
