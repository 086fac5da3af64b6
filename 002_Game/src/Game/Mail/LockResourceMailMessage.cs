namespace Game.Mail
{
	/// <summary>
	/// Posted when a screen locks or unlocks interaction, so the resource panel can follow.
	/// </summary>
	public class LockResourceMailMessage : MailMessage
	{
		public LockResourceMailMessage(bool isLocked)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<LockResourceMailMessage>())
		{
			IsLocked = isLocked;
		}

		public bool IsLocked { get; private set; }
	}
}
