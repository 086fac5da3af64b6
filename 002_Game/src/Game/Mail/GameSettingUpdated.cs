namespace Game.Mail
{
	/// <summary>
	/// Posted when a group of game settings changes; Settings holds the new values.
	/// </summary>
	public class GameSettingUpdated<T> : MailMessage
	{
		public GameSettingUpdated(T settings)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<GameSettingUpdated<T>>())
		{
			Settings = settings;
		}

		public T Settings { get; private set; }
	}
}
