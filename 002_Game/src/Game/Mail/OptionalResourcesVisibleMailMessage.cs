namespace Game.Mail
{
	/// <summary>
	/// Posted to show or hide the optional resource indicators.
	/// </summary>
	public class OptionalResourcesVisibleMailMessage : MailMessage
	{
		public OptionalResourcesVisibleMailMessage(bool isVisible)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<OptionalResourcesVisibleMailMessage>())
		{
			IsVisible = isVisible;
		}

		public bool IsVisible { get; private set; }
	}
}
