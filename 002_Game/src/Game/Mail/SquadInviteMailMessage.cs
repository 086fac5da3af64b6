using BattleMechs.Client.Api.V1.Notifications;

namespace Game.Mail
{
	/// <summary>
	/// A squad invite received as a server notification; the squad invitation controller takes only
	/// these.
	/// </summary>
	public class SquadInviteMailMessage : InviteMailMessage
	{
		public SquadInviteMailMessage(SquadInviteReceived notification) : base(notification)
		{
		}
	}
}
