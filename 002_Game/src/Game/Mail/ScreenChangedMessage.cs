using GameUI;

namespace Game.Mail
{
	/// <summary>
	/// Posted when another screen has been shown; NewScreen is the screen now current.
	/// </summary>
	public class ScreenChangedMessage : MailMessage
	{
		public ScreenChangedMessage(UIScreen newScreen)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ScreenChangedMessage>())
		{
			NewScreen = newScreen;
		}

		public UIScreen NewScreen { get; private set; }
	}
}
