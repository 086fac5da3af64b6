/*
 * Holds a squad invite as a mail message with IMMEDIATE_NOTIFICATION storage. It keeps the squad
 * id, the master server address and port, ResponsibleId, the ActualTo time, the invite id, the
 * client version and the store.
 */
using System;
using BattleMechs.Client.Api.V1.Notifications;
using Game.Network;

namespace Game.Mail {
    public class InviteMailMessageV2 : MailMessage {
        public DateTime ActualTo { get; private set; }
        public string SquadId { get; private set; }
        public int MasterServerPort { get; private set; }
        public string MasterServerAddress { get; private set; }
        public string ResponsibleId { get; private set; }
        public string InviteId { get; private set; }
        public string ClientVersion { get; private set; }
        public string Store { get; private set; }

        /// <summary>
        /// Every property has a private setter and is set only here, so the message cannot be
        /// changed after it is built.
        /// </summary>
        public InviteMailMessageV2(string squadId,
            string masterServerAddress,
            int masterServerPort,
            string responsibleId,
            DateTime timeStamp,
            string inviteId,
            string clientVersion,
            string store) : base(StorageType.IMMEDIATE_NOTIFICATION, null) {
            SquadId = squadId;
            MasterServerAddress = masterServerAddress;
            MasterServerPort = masterServerPort;
            ResponsibleId = responsibleId;
            // The timeStamp argument is stored as ActualTo.
            ActualTo = timeStamp;
            InviteId = inviteId;
            ClientVersion = clientVersion;
            Store = store;
        }

        /// <summary>
        /// Passes each field of a received SquadInviteReceived notification to the main
        /// constructor, in that constructor's parameter order.
        /// </summary>
        public InviteMailMessageV2(SquadInviteReceived inviteMessage) : this(inviteMessage.SquadId,
            inviteMessage.MasterServerAddress, inviteMessage.MasterServerPort, inviteMessage.ResponsibleId, inviteMessage.ActualTo,
            inviteMessage.InviteId, inviteMessage.ClientVersion, inviteMessage.Store) {
        }
    }
}
