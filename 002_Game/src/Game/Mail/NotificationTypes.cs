using BattleMechs.Client.Api.V1;

namespace Game.Mail
{
	/// <summary>
	/// The notification types the mail handlers look for by their mail's name.
	/// </summary>
	public static class NotificationTypes
	{
		public const NotificationType SquadInviteReceivedMailMessage = NotificationType.SquadInviteReceived;
	}
}
