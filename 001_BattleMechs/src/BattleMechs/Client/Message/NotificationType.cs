/*
 * String constants that name notification types. Const values are compiled into the code that uses
 * them.
 */
using MessagePack;
namespace BattleMechs.Client.Message
{
	public class NotificationType
	{
		public const string NEW_OFFERS = "NEW_OFFERS";
		public const string SCRATCH_CARD_BANNER = "SCRATCH_CARD_BANNER";
	}
}
