namespace Solvovel.App.Utils.Extensions
{
	public static class StringExtensions
	{
		private const string CloneSuffix = "(Clone)";

		/// <summary>
		/// The name without the "(Clone)" that Instantiate adds; null stays null.
		/// </summary>
		public static string SafeRemoveCloneSubstring(this string name)
		{
			return name != null ? name.Replace(CloneSuffix, string.Empty) : null;
		}

		/// <summary>
		/// string.IsNullOrEmpty as an extension, so a null string can be asked too.
		/// </summary>
		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}
	}
}
