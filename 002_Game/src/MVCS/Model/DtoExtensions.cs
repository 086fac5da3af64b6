using BattleMechs.Client.Message;

namespace MVCS.Model
{
	/// <summary>
	/// Checks on the server's small data objects.
	/// </summary>
	public static class DtoExtensions
	{
		/// <summary>
		/// True for no object, or one that names nothing or none of it.
		/// </summary>
		public static bool IsNullOrEmpty(IdWithLong item)
		{
			return item == null || string.IsNullOrEmpty(item.id) || item.value == 0;
		}
	}
}
