/*
 * String constants that name popup transition targets. Const values are compiled into the code
 * that uses them.
 */
namespace BattleMechs.Client.Message.Popup
{
	public class InboxPopupTransition
	{
		public const string PermanentGacha = "PermanentGacha";
		public const string Lottery = "Lottery";
	}
}
