/*
 * Carries no data; it signals a laboratory update as an immediate notification, with an id
 * generated from its type name.
 */
using Game.Mail;
using UnityEngine;
using BattleMechs.Client.Message;

namespace GameUI
{
    public class LaboratoryUpdatedMailMessage : MailMessage
    {
        public LaboratoryUpdatedMailMessage() : 
            base(MailMessage.StorageType.IMMEDIATE_NOTIFICATION, MailMessage.GenMessageId(typeof(LaboratoryUpdatedMailMessage).ToString()))
        {
        }
    }
}
