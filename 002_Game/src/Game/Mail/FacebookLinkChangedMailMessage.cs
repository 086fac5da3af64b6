namespace Game.Mail
{
	/// <summary>
	/// Posted when the account is linked to Facebook or unlinked from it.
	/// </summary>
	public class FacebookLinkChangedMailMessage : MailMessage
	{
		public FacebookLinkChangedMailMessage(bool isLinked)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<FacebookLinkChangedMailMessage>())
		{
			IsLinked = isLinked;
		}

		public bool IsLinked { get; private set; }
	}
}
