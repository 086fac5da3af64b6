namespace Game.Mail
{
	/// <summary>
	/// Posted when the chat panel opens or closes; ChatWidth is its width in canvas units.
	/// </summary>
	public class ChatUIOpenedMessage : MailMessage
	{
		public ChatUIOpenedMessage(bool isOpened, float chatWidth)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ChatUIOpenedMessage>())
		{
			IsOpened = isOpened;
			ChatWidth = chatWidth;
		}

		public bool IsOpened { get; private set; }
		public float ChatWidth { get; private set; }
	}
}
