namespace Game.Mail
{
	/// <summary>
	/// Posted when the player gets a clan or leaves one.
	/// </summary>
	public class MyClanStateChanged : MailMessage
	{
		public MyClanStateChanged(MyClanState state)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<MyClanStateChanged>())
		{
			NotificationType = state;
		}

		public MyClanState NotificationType { get; private set; }
	}
}
