using Game.Mail;

namespace GCManager
{
	/// <summary>
	/// Posted when the player has signed in to the platform's social network (game services).
	/// </summary>
	public class SocialAuthenticateSuccessMessage : MailMessage
	{
		public SocialAuthenticateSuccessMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<SocialAuthenticateSuccessMessage>())
		{
		}
	}

	/// <summary>
	/// Posted when the player has signed out of the platform's social network.
	/// </summary>
	public class SocialLogOutSuccessMessage : MailMessage
	{
		public SocialLogOutSuccessMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<SocialLogOutSuccessMessage>())
		{
		}
	}
}
