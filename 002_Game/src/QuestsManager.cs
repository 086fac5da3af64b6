using Game.Core;

/// <summary>
/// The menu's quest service (MenuContext.QuestsManager): the quest cache and its viewed mark
/// that it serves are Quests'.
/// </summary>
public class QuestsManager : Service
{
	/// <summary>
	/// The newest quest change the player has seen; the badge request sends it.
	/// </summary>
	public long LastModificationViewed
	{
		get { return Quests.LastModificationViewed; }
	}

	/// <summary>
	/// Whether the player's level opens the quests (from the server's custom params).
	/// </summary>
	public bool QuestButtonAccessible
	{
		get { return Quests.QuestButtonAccessible; }
	}
}
