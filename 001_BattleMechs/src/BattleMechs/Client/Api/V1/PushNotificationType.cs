/*
 * The kinds of push notification covering clan membership requests and invites, member removal,
 * role changes, clan slogan, name and abbreviation edits, and disbanding.
 */
namespace BattleMechs.Client.Api.V1 {
    using ProtoBuf;
    
    
    public enum PushNotificationType {
        
        /// <summary>
        /// Zero is the enum default, so an unset value reads as Unknown.
        /// </summary>
        Unknown = 0,
        
        ClanMemberRemoved = 1,
        
        ClanMembershipRequestCreated = 2,
        
        ClanMembershipRequestAccepted = 3,
        
        ClanMembershipRequestRejected = 4,
        
        ClanMembershipRequestRemoved = 5,
        
        ClanMembershipInviteCreated = 6,
        
        ClanMembershipInviteAccepted = 7,
        
        ClanMembershipInviteRejected = 8,
        
        ClanMembershipInviteRemoved = 9,
        
        ClanMemberRoleChanged = 10,
        
        ClanSloganChanged = 11,
        
        ClanNameChanged = 12,
        
        ClanAbbreviationChanged = 13,
        
        /// <summary>
        /// These values travel as their integers, so renumbering a member changes its meaning for
        /// peers.
        /// </summary>
        ClanDisbanded = 14,
    }
}
