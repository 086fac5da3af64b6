namespace Game.Utils.Extensions
{
	public static class StringExtensions
	{
		/// <summary>
		/// string.IsNullOrEmpty as an extension, so a null string can be asked too.
		/// </summary>
		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}
	}
}
