namespace Game.Mail.DuelMailMessages
{
	/// <summary>
	/// Posted when the player's role in the duel has changed, with the new role.
	/// </summary>
	public class DuelMyRoleChangedMessage : MailMessage
	{
		public DuelMyRoleChangedMessage(DuelInfo.Role newRole)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<DuelMyRoleChangedMessage>())
		{
			NewRole = newRole;
		}

		public DuelInfo.Role NewRole { get; private set; }
	}
}
