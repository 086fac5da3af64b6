namespace Game.Core
{
	/// <summary>
	/// Which of the player's chats a chat event is about (ChatManager keeps one of each).
	/// </summary>
	public enum ChatType
	{
		Clan,
		Squad,
		Duel
	}
}
