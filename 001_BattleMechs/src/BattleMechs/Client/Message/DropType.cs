/*
 * String constants naming kinds of drop; each value equals its constant's name, so a drop kind
 * travels and compares as plain text.
 */
namespace BattleMechs.Client.Message
{
	public class DropType
	{
		public const string MECH = "MECH";

		public const string EQUIP = "EQUIP";

		public const string SOFT = "SOFT";

		public const string HARD = "HARD";

		public const string RP = "RP";

		public const string PREMIUM = "PREMIUM";

		public const string FESTIVAL = "FESTIVAL";

		public const string SHARDS = "SHARDS";

		public const string INFLUENCE = "INFLUENCE";

		/// <summary>
		/// Three gacha token kinds, differing only by colour suffix.
		/// </summary>
		public const string GACHA_TOKEN_RED = "GACHA_TOKEN_RED";

		public const string GACHA_TOKEN_BLUE = "GACHA_TOKEN_BLUE";

		public const string GACHA_TOKEN_GREEN = "GACHA_TOKEN_GREEN";



	}
}
