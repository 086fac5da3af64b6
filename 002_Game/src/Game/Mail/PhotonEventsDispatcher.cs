/*
 * Listens to Photon events between Begin and End and handles only push notifications. For each one
 * it deserializes the byte payload into a notification class chosen by the sender id, then posts a
 * wrapped message to MailMessenger's inbox. Clan and text notices share a single post at the end,
 * while the matchmaking and squad notices post inside their own case and return.
 */
using System;
using System.IO;
using BattleMechs.Client.Api.V1;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Network;
using ProtoBuf.Meta;
using UnityEngine;
using Api = BattleMechs.Client.Api;

namespace Game.Mail
{
    /// <summary>
    /// Turns Photon push-notification events into inbox messages. Squad notices become
    /// SquadNotificationReceived, matchmaking notices become MMNotificationReceived, and everything
    /// else becomes ClanNotificationReceived.
    /// </summary>
    public class PhotonEventsDispatcher : Controller
    {
        private ProtoSerializer _serializer = new ProtoSerializer();
        
        /// <summary>
        /// If content is not a byte array, the as casts pass null here and the MemoryStream
        /// constructor throws ArgumentNullException.
        /// </summary>
        private object Deserialize(Type type, byte[] data)
        {
            object result; 
            using (var stream = new MemoryStream(data))
            {
                result = _serializer.Deserialize(stream, null, type);
            }
            return result;
        }
        
        public override void Begin()
        {
            // Begin and End must be paired. Without End the handler stays subscribed to the static
            // event.
            PhotonNetwork.OnEventCall += OnEventCall;
        }
        
        public override void End()
        {
            PhotonNetwork.OnEventCall -= OnEventCall;
        }

        private void OnEventCall(byte eventCode, object content, int senderId)
        {
            // Every other event code is ignored.
            if (eventCode != OperationCode.PUSH_NOTIFICATION)
                return;

            // The sender id carries the notification type here. Enum.ToObject does not check the
            // value, so one that matches no case falls through to the ClanNotificationReceived below
            // with a null notification.
            NotificationType type = (NotificationType)Enum.ToObject(typeof(NotificationType), senderId);

            object notification = null;
            
            switch (type)
            {
                // The eight clan and text cases only deserialize and break, leaving the post to
                // the shared call after the switch.
                case NotificationType.ClanDisbanded:
                    notification = Deserialize(typeof (Api.V1.Notifications.ClanDisbanded), content as byte[]);
                    break;
                
                case NotificationType.ClanInviteStateChanged:
                    notification = Deserialize(typeof (Api.V1.Notifications.ClanInviteStateChanged), content as byte[]);
                    break;
                
                case NotificationType.ClanParticipantRegistered:
                    notification = Deserialize(typeof (Api.V1.Notifications.ClanParticipantRegistered), content as byte[]);
                    break;
                
                case NotificationType.ClanParticipantRemoved:
                    notification = Deserialize(typeof (Api.V1.Notifications.ClanParticipantRemoved), content as byte[]);
                    break;
                
                case NotificationType.ClanParticipantRoleChanged:
                    notification = Deserialize(typeof (Api.V1.Notifications.ClanParticipantRoleChanged), content as byte[]);
                    break;
                
                case NotificationType.ClanPropertiesChanged:
                    notification = Deserialize(typeof (Api.V1.Notifications.ClanPropertiesChanged), content as byte[]);
                    break;
                
                case NotificationType.ClanRequestStateChanged:
                    notification = Deserialize(typeof (Api.V1.Notifications.ClanRequestStateChanged), content as byte[]);
                    break;
                
                case NotificationType.TextMessage:
                    notification = Deserialize(typeof (Api.V1.Notifications.TextMessage), content as byte[]);
                    break;
                
                // The as cast yields null if the deserialized object is not the expected class,
                // and that null is still posted.
                case NotificationType.GameRoomCreated:
                    var gameRoomCreated = Deserialize(typeof (Api.V1.Notifications.GameRoomCreated), content as byte[]) as Api.V1.Notifications.GameRoomCreated;
                    MailMessenger.AddMessageToInbox(new MMNotificationReceived(type, gameRoomCreated));
                    return;     
                
                case NotificationType.MatchMakingSessionInvalidated:
                    var matchMakingSessionInvalidated = Deserialize(typeof (Api.V1.Notifications.MatchMakingSessionInvalidated), content as byte[]) as Api.V1.Notifications.MatchMakingSessionInvalidated;
                    MailMessenger.AddMessageToInbox(new MMNotificationReceived(type, matchMakingSessionInvalidated));
                    return;
                
                // Squad notices also return early and are wrapped as SquadNotificationReceived.
                case NotificationType.SquadChanged:
                    // SquadChanged and SquadMemberKicked read their payloads from the Squads2
                    // namespace. SquadMemberKicked uses KickedFromSquad, a class whose name
                    // differs from the case name.
                    var squadChanged = Deserialize(typeof (Api.V1.Squads2.SquadChanged), content as byte[]) as Api.V1.Squads2.SquadChanged;
                    MailMessenger.AddMessageToInbox(new SquadNotificationReceived(type, squadChanged));
                    return;

                case NotificationType.SquadJoinedMatchMaking:
                    var squadJoinedMatchMaking = Deserialize(typeof (Api.V1.Notifications.SquadJoinedMatchMaking), content as byte[]) as Api.V1.Notifications.SquadJoinedMatchMaking;
                    MailMessenger.AddMessageToInbox(new SquadNotificationReceived(type, squadJoinedMatchMaking));
                    return;
                
                case NotificationType.SquadLeftMatchMaking:
                    var squadLeftMatchMaking = Deserialize(typeof (Api.V1.Notifications.SquadLeftMatchMaking), content as byte[]) as Api.V1.Notifications.SquadLeftMatchMaking;
                    MailMessenger.AddMessageToInbox(new SquadNotificationReceived(type, squadLeftMatchMaking));
                    return;
                
                case NotificationType.SquadInviteReceived:
                    var squadInviteReceived = Deserialize(typeof (Api.V1.Notifications.SquadInviteReceived), content as byte[]) as Api.V1.Notifications.SquadInviteReceived;
                    MailMessenger.AddMessageToInbox(new SquadNotificationReceived(type, squadInviteReceived));
                    return;
                
                case NotificationType.SquadMemberKicked:
                    var squadMemberKicked = Deserialize(typeof (Api.V1.Squads2.KickedFromSquad), content as byte[]) as Api.V1.Squads2.KickedFromSquad;
                    MailMessenger.AddMessageToInbox(new SquadNotificationReceived(type, squadMemberKicked));
                    return;

                // Logs an error and posts nothing to the inbox.
                case NotificationType.Unknown:
                    Debug.LogError("[PhotonEventsDispatcher] Received notification of unknown type");
                    return;
            }
            
            MailMessenger.AddMessageToInbox(new ClanNotificationReceived(type, notification));
        }
    }
}
