namespace GameUI
{
	/// <summary>
	/// The chat button part of the squad, duel and post-combat screens; the screens show it to clan
	/// and squad members only.
	/// </summary>
	public class PrecombatChatButtonScreenPart : BaseUIScreenPart
	{
	}
}
