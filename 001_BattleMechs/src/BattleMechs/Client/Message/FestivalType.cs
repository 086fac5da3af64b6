/*
 * String constants that name festival types. As const values, they are compiled into the code that
 * uses them, so changing one means rebuilding that code.
 */
using MessagePack;
namespace BattleMechs.Client.Message
{
	public class FestivalType
	{
		public const string HALLOWEEN = "HALLOWEEN";
		public const string NEW_YEAR = "NEW_YEAR";
		public const string LUNAR_NY = "LUNAR_NY";
		public const string WR_BIRTHDAY = "WR_BIRTHDAY";
		public const string JULY_4 = "JULY_4";
		public const string PERMA_GACHA = "PERMA_GACHA";
	}
}
