namespace Game.Mail
{
	/// <summary>
	/// Asks for a balloon tooltip with the text under LocalizationKey for DurationMilliseconds.
	/// IsClickable tells whether a click on it leads anywhere.
	/// </summary>
	public class BaloonTooltipMalMessage : MailMessage
	{
		public BaloonTooltipMalMessage(string localizationKey, float durationMilliseconds, bool isClickable)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<BaloonTooltipMalMessage>())
		{
			LocalizationKey = localizationKey;
			DurationMilliseconds = durationMilliseconds;
			IsClickable = isClickable;
		}

		public string LocalizationKey { get; private set; }
		public float DurationMilliseconds { get; private set; }
		public bool IsClickable { get; private set; }
	}
}
