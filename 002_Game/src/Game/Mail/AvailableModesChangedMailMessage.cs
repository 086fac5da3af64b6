/*
 * Declares a mail message with no payload, stored as an immediate notification, whose id is
 * generated from its own type.
 */
using PlayerScores;
using UnityEngine;
using Game.Exceptions;
using ExitGames.Client.Photon;



namespace Game.Mail
{
	public class AvailableModesChangedMailMessage : MailMessage
	{
		public AvailableModesChangedMailMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<AvailableModesChangedMailMessage>())
		{}
	}
}
