using BattleMechs.Client.Api.V1;

namespace Game.Core
{
	/// <summary>
	/// The clan notifications that change what the player may see of the clan, by their kind in
	/// the notification stream: an accepted application is a change of the player's request, a
	/// promotion to member a change of the player's role.
	/// </summary>
	public static class ClanNotificationType
	{
		public const NotificationType ApplicationAccepted = NotificationType.ClanRequestStateChanged;

		public const NotificationType PromotedToMember = NotificationType.ClanParticipantRoleChanged;
	}
}
