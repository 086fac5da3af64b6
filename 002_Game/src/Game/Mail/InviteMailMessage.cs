using System;
using BattleMechs.Client.Api.V1.Notifications;

namespace Game.Mail
{
	/// <summary>
	/// An invite into a squad, kept until a subscriber marks it read. One from a push notification
	/// is not verified yet and knows only the squad, its server and the inviter's name; one built
	/// from the server's notification is verified and carries the inviter's client build.
	/// </summary>
	public class InviteMailMessage : MailMessage
	{
		/// <summary>
		/// From a push notification; actualTo is when the invite lapses.
		/// </summary>
		public InviteMailMessage(string squadId, int squadServerIndex, string inviteeName, DateTime actualTo)
			: base(StorageType.LONGTERM_NOTIFICATION, GenMessageId<InviteMailMessage>())
		{
			SquadId = squadId;
			SquadServerIndex = squadServerIndex;
			InviteeName = inviteeName;
			ActualTo = actualTo;
		}

		public InviteMailMessage(SquadInviteReceived notification)
			: this(notification.SquadId, -1, null, notification.ActualTo)
		{
			IsVerified = true;
			InviteId = notification.InviteId;
			ResponsibleId = notification.ResponsibleId;
			MasterServerAddress = notification.MasterServerAddress;
			MasterServerPort = notification.MasterServerPort;
			ClientVersion = notification.ClientVersion;
			Store = notification.Store;
		}

		public string SquadId { get; private set; }
		/// <summary>
		/// -1 when the invite did not name the server.
		/// </summary>
		public int SquadServerIndex { get; private set; }
		public string InviteeName { get; private set; }
		public DateTime ActualTo { get; private set; }
		public bool IsVerified { get; private set; }
		public string InviteId { get; private set; }
		public string ResponsibleId { get; private set; }
		public string MasterServerAddress { get; private set; }
		public int MasterServerPort { get; private set; }
		public string ClientVersion { get; private set; }
		public string Store { get; private set; }

		/// <summary>
		/// Seconds until the invite lapses by the server's clock; negative once it has.
		/// </summary>
		public double SecondsLeft
		{
			get { return (ActualTo - ServerTimeUtils.LocalTimeFromServerTime()).TotalSeconds; }
		}
	}
}
