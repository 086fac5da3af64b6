/*
 * Builds a static lookup from CLR types to integer ids on a protobuf-net TypeModel subclass,
 * filled once by a static constructor before the class is first used. The table holds 464 entries
 * over the ids 82 to 463. A consecutive run at the end gives each id in that range to one type, in
 * increasing order. A run at the start gives 82 more types an id that a type in the later run also
 * owns, so those ids are reached from several keys. Dictionary.Add rejects a repeated key but
 * accepts a repeated value, so a Type may appear only once while a number may repeat, and the
 * order of the Add calls has no effect on lookups.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Runs at most once, before any static or instance member of ProtoSerializer is first used, so
    /// knownTypes is complete before anything can read it. If Add throws, for example on a Type
    /// listed twice, the runtime wraps the error in TypeInitializationException and ProtoSerializer
    /// stays unusable for the rest of the AppDomain.
    /// </summary>
    static ProtoSerializer()
    {
        // The capacity of 464 equals the number of Add calls below: 82 entries that reuse an id
        // plus 382 that own one. The dictionary therefore never grows while it is filled. One more
        // entry would cost a single internal resize, not a failure. Assigning here also replaces
        // whatever dictionary the field held before.
        knownTypes = new Dictionary<Type, int>(464);
        // id ranges:
        // 82-278 types: 197
        // 279-288 types: 10
        // 289-437 types: 149
        // 438-463 types: 26
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.UnknownChannel), 134);
        // The channel entries here all use 134, the id that Channel receives in the consecutive
        // run further down. A lookup on any of these types returns the same number as a lookup on
        // Channel, so the number alone cannot show which of them was the key.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.PlayerChannel), 134);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.ClanChannel), 134);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.SquadChannel), 134);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.GlobalChannel), 134);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.DuelChannel), 134);
        // These five nested DuelTeam types take 156, which belongs to DuelTeam.Slot and not to
        // DuelTeam itself (155). Each nested type is its own key, so listing DuelTeam does not
        // cover them, and each one needs its own line.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelTeam.ExpiredInvite), 156);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelTeam.OnlineMember), 156);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelTeam.OfflineMember), 156);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelTeam.PendingInvite), 156);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelTeam.RejectedInvite), 156);
        // Takes 159, the id of Duels.InviteRejectionReason. The Squads2 type on the next line has
        // the same simple name but lives in another namespace, so it is a different key: Add does
        // not collide, and it can and does receive a different number.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.IncompatibleVersionInviteRejectionReason), 159);
        // Takes 260, the id owned by Squads2.InviteRejectionReason. This entry and the Duels one
        // above show that the same simple name can map to unrelated ids.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.IncompatibleVersionInviteRejectionReason), 260);
        // The five nested Squad types mirror the DuelTeam group above. They take 272, the id of
        // Squad.Slot, while Squad itself owns 271. Renumbering Squad.Slot alone would leave these
        // five on the old value.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Squad.ExpiredInvite), 272);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Squad.OnlineMember), 272);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Squad.OfflineMember), 272);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Squad.PendingInvite), 272);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Squad.RejectedInvite), 272);
        // Begins the largest shared group: 47 entries from here to OfferBuyMessage all use 289,
        // the id that AbstractMessage owns. With AbstractMessage, 48 different keys resolve to
        // 289.
        knownTypes.Add(typeof(BattleMechs.Client.Message.BeanWithId), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AddAndEquipMessage), 289);
        // BattleLog sits in the Battle sub-namespace but still takes 289. The shared number
        // follows the type chosen as its owner, not the namespace of the key.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.BattleLog), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.FullPlayer), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.FullTypeMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.EquipmentFullTypeMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MechFullTypeMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SystemFullTypeMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IdWithSlotMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.InvitePlatoonMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.PlayerSystem), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RepairMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SubscriptionRequestMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SuggestionMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.TypeMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MechTypeMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.TypeWithMechLevelMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.UpgradableBean), 289);
        // Message.Equipment is a different key from Game.Equipment, which owns 279. The two
        // resolve to different ids even though their simple names match.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Equipment), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MechMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.UpgradeEndResponse), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.VerifyPremium), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IdWithType), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MechViewMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SellResponse), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.PlayerViewMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RateAppMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.BundleMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SkinResponseMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SkinTypeMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SkinMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IdWithString), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IdWithLong), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.BeanWithInt), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.BeanWithLong), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.GarageRequestMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.BadgeRequestMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.LabCheckpointInfo), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.LaboratoryMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.QuestInfo), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.QuestList), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.QuestEndResult), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ResearchInfo), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.BadgeResponseMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.GarageMessage), 289);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RegisterPurchaseMessage), 289);
        // OfferBuyMessage comes from the Offer namespace and is the last of the 47 entries that
        // share 289. The other Offer types further down own ids of their own.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.OfferBuyMessage), 289);
        // This entry and ChestSettingsMessage take 305, the id that AllRewardMessage owns. The
        // collection type Collection<RewardHistoryEntryMessage> is a separate key with its own id,
        // 400, so an element type and its collection do not share a number here.
        knownTypes.Add(typeof(BattleMechs.Client.Message.RewardHistoryEntryMessage), 305);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ChestSettingsMessage), 305);
        // Thirteen battle event types from here to SpawnEvent share 317 with BattleEvent, so 14
        // keys reach 317. BattleResult and FinishType come from the same namespace but own 450 and
        // 451, so namespace alone does not place a type in this group.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.BattleAbortedEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.BattleFinishedEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.CriticalDamageEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.FlagInstallationEndEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.FlagInstallationStartEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.FlagInstalledEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.FlagStealingEndEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.FlagStealingStartEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.FlagStolenEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.MechDamageEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.MechDestroyedEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.ReconnectEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.SpawnEvent), 317);
        // Shares 336 with EquipEquipmentMessage, a single-entry group.
        knownTypes.Add(typeof(BattleMechs.Client.Message.EquipSystemMessage), 336);
        // Shares 410 with ProposalItemInfoMessage. Collection<RewardItemMessage> owns 306, so the
        // element type and its collection resolve to different numbers.
        knownTypes.Add(typeof(BattleMechs.Client.Message.RewardItemMessage), 410);
        // From here on each Add uses the previous id plus one, from 82 up to 463, with no gap. The
        // ids are literals, so inserting a line shifts nothing. A new entry that reuses a number
        // already in the table is not rejected; it silently joins that number's group.
        knownTypes.Add(typeof(BattleMechs.Client.Api.BoolProperty), 82);
        knownTypes.Add(typeof(BattleMechs.Client.Api.IntProperty), 83);
        knownTypes.Add(typeof(BattleMechs.Client.Api.LongProperty), 84);
        knownTypes.Add(typeof(BattleMechs.Client.Api.StringListProperty), 85);
        knownTypes.Add(typeof(BattleMechs.Client.Api.StringProperty), 86);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.ActivityScores), 87);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.AssignRoleToClanParticipantCommand), 88);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.AssignRoleToClanParticipantResponse), 89);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.CancelInviteToClanCommand), 90);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.CancelJoinToClanRequestCommand), 91);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ChangeClanOwnerCommand), 92);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ChangeClanOwnerResponse), 93);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ChangeClanPropertiesCommand), 94);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ChangeClanPropertiesResponse), 95);
        // Clan owns 96 and has no shared entries. Clans.PlayerClan and Clans.ClanWithFriends own
        // ids of their own rather than reusing 96.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.Clan), 96);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanChangeNotificationEvent), 97);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanExpansionSettings), 98);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanParticipant), 99);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanPropertyValidationSettings), 100);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanRequestsOfMembership), 101);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanValidationSettings), 102);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanWithFriends), 103);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanWithParticipants), 104);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.CreateClanCommand), 105);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.CreateClanResponse), 106);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.CreateJoinToClanRequestCommand), 107);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClanDetailsResponse), 108);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClanInvitesOfMembershipQuery), 109);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClanInvitesOfMembershipResponse), 110);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClanRequestsOfMembershipQuery), 111);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClanRequestsOfMembershipResponse), 112);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClansByNameQuery), 113);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClansByNameResponse), 114);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClanSettingsResponse), 115);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClansOfFriendsCommand), 116);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetClansOfFriendsResponse), 117);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetPlayersByNameQuery), 118);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetPlayersFromLastGamesRequest), 119);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetPlayersFromLastGamesResponse), 120);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetPlayersResponse), 121);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetRecommendedClansCommand), 122);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.GetRecommendedClansResponse), 123);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.InvitePlayerToClanCommand), 124);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.InviteToClan), 125);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.PlayerClan), 126);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.PlayerLeague), 127);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.PlayerProfile), 128);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.Price), 129);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.RemoveParticipantFromClanCommand), 130);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ResolveJoinToClanRequestCommand), 131);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ValidateClanPropertiesRequest), 132);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ValidateClanPropertiesResponse), 133);
        // Owns 134, the number the six channel entries at the top also use. Changing only this
        // literal would move Channel away from that group, and nothing here would signal it.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.Channel), 134);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.ChannelMessageEnvelop), 135);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.ChannelMessageIdentity), 136);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.DeletePersistentMessagesCommand), 137);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.GetPersistentMessagesQuery), 138);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.PublishChatMessageCommand), 139);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.PublishClanChatMessageCommand), 140);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Communication.UpdatePersistentMessagesCommand), 141);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.AcceptDuelMateInviteRequest), 142);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.AcceptDuelOpponentInviteRequest), 143);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.CancelDuelMateInviteRequest), 144);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.CancelDuelOpponentInviteRequest), 145);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.ChangeDuelTeamLeaderRequest), 146);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.CreateDuelRequest), 147);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.CreateDuelResponse), 148);
        // Duel owns 149. Its three nested types on the following lines own 150 to 152, unlike the
        // nested DuelTeam invite and member types, which share an id.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.Duel), 149);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.Duel.DuelGameModeLocations), 150);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.Duel.DuelLocationConfig), 151);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.Duel.DuelPreferencesType), 152);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelChanged), 153);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelPreferences), 154);
        // DuelTeam owns 155. The five nested DuelTeam types in the first run skip this number and
        // use 156 from DuelTeam.Slot on the next line.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelTeam), 155);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.DuelTeam.Slot), 156);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.GetDuelRequest), 157);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.GetDuelResponse), 158);
        // Owns 159, which Duels.IncompatibleVersionInviteRejectionReason also uses, making two
        // keys for this id.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.InviteRejectionReason), 159);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.InviteDuelMateRequest), 160);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.InviteDuelOpponentRequest), 161);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.JoinDuelResponse), 162);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.KickDuelMateRequest), 163);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.KickedFromDuel), 164);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.KickedFromDuelByOtherPeer), 165);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.LeaveDuelRequest), 166);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.RejectDuelMateInviteRequest), 167);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.RejectDuelOpponentInviteRequest), 168);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.RejoinDuelAfterBattleRequest), 169);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.Relation), 170);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.SetDuelPreferencesRequest), 171);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.SetDuelTeamReadyRequest), 172);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Duels.SetDuelTeamUnreadyRequest), 173);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Festival.ClanExpansionPrice), 174);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Festival.ClanLevelProgressionStep), 175);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Festival.DonateFundsCommand), 176);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Festival.FestivalClanState), 177);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Festival.FestivalInfo), 178);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Festival.GetFestivalInfoQuery), 179);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.GetInboxCommand), 180);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.GetInboxResponse), 181);
        // Inbox.InboxMessage owns 182. Message.InboxMessage, a separate key with the same simple
        // name, owns 363.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.InboxMessage), 182);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.MarkAsReadedCommand), 183);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.News), 184);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.Readed), 185);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.RemoveCommand), 186);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Inbox.Removed), 187);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.ChangeDivisionAction), 188);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.CheatBattleCommand), 189);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.DivisionInfo), 190);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.DivisionLite), 191);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.DivisionScoreboard), 192);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.EndSeasonTransaction), 193);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.GetPlayersScoreboardCommand), 194);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.RewardInfo), 195);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.ScoreboardEntry), 196);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.SkippedDivision), 197);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Leagues.Transaction), 198);
        // Matchmaking2.GameRoomCreated owns 199. Notifications.GameRoomCreated owns 225. Same
        // simple name, two keys, two ids.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GameRoomCreated), 199);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GameRoomInfo), 200);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse), 201);
        // GetMatchmakingStateResponse owns 201, and its nine nested types own 202 to 210 in turn.
        // Its nested Player type is a separate key from Players.Player (244) and from
        // GetPlayerInfoMultiStoreRequest.Player (238).
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.Division), 202);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.ExtendGameApplication), 203);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.GameModesPreference), 204);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.HangarPower), 205);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.LeagueScores), 206);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.Player), 207);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.Realm), 208);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.SoloApplication), 209);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GetMatchmakingStateResponse.SquadApplication), 210);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.JoinMatchmakingRequest), 211);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.JoinMatchmakingResponse), 212);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.KickedFromMatchmaking), 213);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.MatchmakingStateUpdated), 214);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClanDisbanded), 215);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClanInviteStateChanged), 216);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClanParticipantRegistered), 217);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClanParticipantRemoved), 218);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClanParticipantRoleChanged), 219);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClanPropertiesChanged), 220);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClanRequestStateChanged), 221);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.ClientReset), 222);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.DuelMateInviteReceived), 223);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.DuelOpponentInviteReceived), 224);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.GameRoomCreated), 225);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.InboxNewMessage), 226);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.MatchMakingSessionInvalidated), 227);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.SquadChanged), 228);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.SquadInviteReceived), 229);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.SquadJoinedMatchMaking), 230);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.SquadLeftMatchMaking), 231);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.SquadMemberKicked), 232);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.SystemTextMessage), 233);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Notifications.TextMessage), 234);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.AcceptInviteToClanCommand), 235);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.AcceptInviteToClanResponse), 236);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.GetPlayerInfoMultiStoreRequest), 237);
        // The nested Player of GetPlayerInfoMultiStoreRequest owns 238, one after its enclosing
        // type's 237.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.GetPlayerInfoMultiStoreRequest.Player), 238);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.GetPlayerInfoRequest), 239);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.GetPlayerInvitesToClanQuery), 240);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.GetPlayerInvitesToClanResponse), 241);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.GetPlayerRequestsToClanQuery), 242);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.GetPlayerRequestsToClanResponse), 243);
        // Players.Player owns 244. Three types named Player appear in this table, each with a
        // distinct id.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.Player), 244);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.PlayerFromLastBattle), 245);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.PlayerInviteToClan), 246);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.PlayerRequestToClan), 247);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.PublishPrivateMessageCommand), 248);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.RejectInviteToClanCommand), 249);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.SearchPlayersCommand), 250);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.ViewInfoResponse), 251);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.ServerTime), 252);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.AcceptSquadInviteRequest), 253);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.CancelSquadInviteRequest), 254);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.ChangeSquadLeaderRequest), 255);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.CreateSquadRequest), 256);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.CreateSquadResponse), 257);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.GetSquadRequest), 258);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.GetSquadResponse), 259);
        // Owns 260, which it shares with Squads2.IncompatibleVersionInviteRejectionReason.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.InviteRejectionReason), 260);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.InviteSquadMemberRequest), 261);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.JoinSquadMatchmakingRequest), 262);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.JoinSquadResponse), 263);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.KickedFromSquad), 264);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.KickSquadMemberRequest), 265);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.LeaveSquadMatchmakingRequest), 266);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.LeaveSquadRequest), 267);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.RejectSquadInviteRequest), 268);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.RejoinSquadAfterBattleRequest), 269);
        // Squads2.Relation owns 270, while Duels.Relation owns 170.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Relation), 270);
        // Squad owns 271 and Squad.Slot owns 272. The five nested Squad types in the first run use
        // 272, not 271.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Squad), 271);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.Squad.Slot), 272);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Squads2.SquadChanged), 273);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Support.GetPlayerSupportInfoCommand), 274);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Support.GetPlayerSupportInfoResponse), 275);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Support.PlayerSupportInfo), 276);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Support.PlayerSupportInfoAttribute), 277);
        // Window takes 278 and closes the first range: 278 − 82 + 1 = 197 entries, one per id.
        knownTypes.Add(typeof(BattleMechs.Client.Api.Window), 278);
        // The Game namespace fills 279 to 288: ten entries, each owning its id.
        knownTypes.Add(typeof(BattleMechs.Client.Game.Equipment), 279);
        knownTypes.Add(typeof(BattleMechs.Client.Game.FallbackPlayerProfile), 280);
        knownTypes.Add(typeof(BattleMechs.Client.Game.Mech), 281);
        knownTypes.Add(typeof(BattleMechs.Client.Game.PlayerGameInfo), 282);
        knownTypes.Add(typeof(BattleMechs.Client.Game.Preset), 283);
        knownTypes.Add(typeof(BattleMechs.Client.Game.PresetMech), 284);
        knownTypes.Add(typeof(BattleMechs.Client.Game.PresetMechEquip), 285);
        knownTypes.Add(typeof(BattleMechs.Client.Game.ResurrectionConfig), 286);
        knownTypes.Add(typeof(BattleMechs.Client.Game.ResurrectionProgressionStep), 287);
        knownTypes.Add(typeof(BattleMechs.Client.Game.SpawnCooldownConfig), 288);
        // AbstractMessage owns 289 and opens the third range. Together with the 47 entries at the
        // top, 48 keys resolve to 289.
        knownTypes.Add(typeof(BattleMechs.Client.Message.AbstractMessage), 289);
        // Each closed generic Collection<T> is a distinct Type, so every element type used needs
        // its own entry. A Collection over a T that is not listed is not a key at all, even when T
        // itself is in the table.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.IdWithLong>), 290);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<string>), 291);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.IdWithType>), 292);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.MechViewMessage>), 293);
        // Collection<int> and Collection<string> (294 and 291) are keys like any other
        // instantiation. Their element types are not listed on their own.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<int>), 294);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.ResearchInfo>), 295);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.LabCheckpointInfo>), 296);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.TutorialHighlights>), 297);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.DronInfoMessage>), 298);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.ProposalMessage>), 299);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.Identity>), 300);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AddLevelResponse), 301);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AddSlotResponse), 302);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AllDronsInfoMessage), 303);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AllProposalsMessage), 304);
        // AllRewardMessage owns 305, reached by three keys in all, counting
        // RewardHistoryEntryMessage and ChestSettingsMessage at the top.
        knownTypes.Add(typeof(BattleMechs.Client.Message.AllRewardMessage), 305);
        // Collection<RewardItemMessage> owns 306 and follows AllRewardMessage. RewardItemMessage
        // itself resolves to 410, far from its collection.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.RewardItemMessage>), 306);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AllTypesMessage), 307);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.MechFullTypeMessage>), 308);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.EquipmentFullTypeMessage>), 309);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.SystemFullTypeMessage>), 310);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.SkinTypeMessage>), 311);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.BundleMessage>), 312);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AnalyticBundle), 313);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AttachIdentityMessage), 314);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AttachPushMessage), 315);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.DuelScoreLineMessage), 316);
        // BattleEvent owns 317, the number shared with the thirteen event types at the top.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.BattleEvent), 317);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Reward), 318);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.ScoreLine), 319);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.ScoreLineMessage), 320);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Stats.MechStats), 321);
        knownTypes.Add(typeof(BattleMechs.Client.Message.BeanIdWithInt), 322);
        knownTypes.Add(typeof(BattleMechs.Client.Message.BeanWithName), 323);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Buff.ActiveBuff), 324);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Buff.BuffActivateConflictMessage), 325);
        // ErrorMessage takes 326 between the Buff entries. Ids follow the order of these lines,
        // not namespaces, so a type's id cannot be inferred from its name.
        knownTypes.Add(typeof(BattleMechs.Client.Message.ErrorMessage), 326);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Buff.ClientBuffInfo), 327);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Buff.ClientPlayerBuffInfo), 328);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Buff.StoredBuff), 329);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ChestSettingsWithTypeList), 330);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.ChestSettingsWithTypeMessage>), 331);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ChestSettingsWithTypeMessage), 332);
        knownTypes.Add(typeof(BattleMechs.Client.Message.DateRangeWithId), 333);
        knownTypes.Add(typeof(BattleMechs.Client.Message.DoneUpgrade), 334);
        knownTypes.Add(typeof(BattleMechs.Client.Message.DronInfoMessage), 335);
        // Owns 336, shared with EquipSystemMessage.
        knownTypes.Add(typeof(BattleMechs.Client.Message.EquipEquipmentMessage), 336);
        knownTypes.Add(typeof(BattleMechs.Client.Message.EventListMessage), 337);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.EventMessage>), 338);
        knownTypes.Add(typeof(BattleMechs.Client.Message.EventMessage), 339);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.EventRewardPlaceMessage>), 340);
        knownTypes.Add(typeof(BattleMechs.Client.Message.EventRatingMessage), 341);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.RatingPlaceMessage>), 342);
        knownTypes.Add(typeof(BattleMechs.Client.Message.EventRewardMessage), 343);
        // The collection takes 344, while its element type ContentItemInfo owns 454 much later.
        // Order of Add calls is irrelevant, so a collection may appear before its element.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>), 344);
        knownTypes.Add(typeof(BattleMechs.Client.Message.EventRewardPlaceMessage), 345);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.EventRewardMessage>), 346);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ExternalLinks), 347);
        knownTypes.Add(typeof(BattleMechs.Client.Message.FestivalClientSettings), 348);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.FestivalParamsMessage>), 349);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.DateRangeWithId>), 350);
        knownTypes.Add(typeof(BattleMechs.Client.Message.FestivalParamsMessage), 351);
        knownTypes.Add(typeof(BattleMechs.Client.Message.FinishedEventInfoMessage), 352);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Friend), 353);
        knownTypes.Add(typeof(BattleMechs.Client.Message.FriendList), 354);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.Friend>), 355);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Gacha.AllRareDropMessage), 356);
        knownTypes.Add(typeof(BattleMechs.Client.Message.GarageReward), 357);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Identity), 358);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IdentityList), 359);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IdWithMessage), 360);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IdWithParams), 361);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.IdWithString>), 362);
        knownTypes.Add(typeof(BattleMechs.Client.Message.InboxMessage), 363);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.MechRewardMessage>), 364);
        knownTypes.Add(typeof(BattleMechs.Client.Message.InboxResponseMessage), 365);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IntBean), 366);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IntList), 367);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IntToInt), 368);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IntToServer), 369);
        knownTypes.Add(typeof(BattleMechs.Client.Message.IntToString), 370);
        knownTypes.Add(typeof(BattleMechs.Client.Message.InvitePostGoalInfo), 371);
        // Collection<InvitePostGoalInfo.MechData> owns 372 and the nested MechData owns 373.
        // Nested and collection types each need their own line.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>), 372);
        knownTypes.Add(typeof(BattleMechs.Client.Message.InvitePostGoalInfo.MechData), 373);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ItemsKeyValuePair), 374);
        knownTypes.Add(typeof(BattleMechs.Client.Message.LoginErrorMessage), 375);
        knownTypes.Add(typeof(BattleMechs.Client.Message.LoginMessage), 376);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MasterServersMessage), 377);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MatchMakingParams), 378);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MechBuyMessage), 379);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MechMessageList), 380);
        knownTypes.Add(typeof(BattleMechs.Client.Message.MechRewardMessage), 381);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ModeParamsMessage), 382);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.ModeParams>), 383);
        knownTypes.Add(typeof(BattleMechs.Client.Message.NetAddress), 384);
        knownTypes.Add(typeof(BattleMechs.Client.Message.NotificationMessage), 385);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Item.OfferItemCurrencyMessage), 386);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage), 387);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage.Equip), 388);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Item.OfferItemMessage), 389);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Item.OfferItemPremiumMessage), 390);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.OfferAnalytics), 391);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.OfferListMessage), 392);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.OfferMarkAsReadMessage), 393);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.OfferMarkAsReadMessage.OfferData), 394);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Price.OfferPriceMessage), 395);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage), 396);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Player.CreatePlayerMessage), 397);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Player.EulaAcceptMessage), 398);
        knownTypes.Add(typeof(BattleMechs.Client.Message.PlayerRewardHistoryMessage), 399);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.RewardHistoryEntryMessage>), 400);
        knownTypes.Add(typeof(BattleMechs.Client.Message.PlayerRewardMessage), 401);
        knownTypes.Add(typeof(BattleMechs.Client.Message.PriceInfoMessage), 402);
        knownTypes.Add(typeof(BattleMechs.Client.Message.PricesResponseMessage), 403);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ProductListMessage), 404);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.ProductMessage>), 405);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.ProductLiteMessage>), 406);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ProductLiteMessage), 407);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ProductMessage), 408);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.PriceInfoMessage>), 409);
        // Owns 410, which RewardItemMessage also uses.
        knownTypes.Add(typeof(BattleMechs.Client.Message.ProposalItemInfoMessage), 410);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ProposalMessage), 411);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ProposalRewardMessage), 412);
        knownTypes.Add(typeof(BattleMechs.Client.Message.PurchaseInitMessage), 413);
        knownTypes.Add(typeof(BattleMechs.Client.Message.QuestGoalInfo), 414);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RareItemsDropMessage), 415);
        // Collection<DropItem> owns 416. DropItem appears only at 462, in the last range.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.DropItem>), 416);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RatingPlaceMessage), 417);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Referral), 418);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ReferralInfoMessage), 419);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RegisterAdvMessage), 420);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RegisterTransactionMessage), 421);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RenameResponse), 422);
        // Collection<RenameError> takes 423. RenameError itself is the last entry, at 463.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.RenameError>), 423);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SessionMessage), 424);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SlotsKeyValuePair), 425);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SocialSubscriptionMessage), 426);
        knownTypes.Add(typeof(BattleMechs.Client.Message.StringToInt), 427);
        knownTypes.Add(typeof(BattleMechs.Client.Message.StringToString), 428);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SubscriptionListMessage), 429);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.SubscriptionMessage>), 430);
        knownTypes.Add(typeof(BattleMechs.Client.Message.SubscriptionMessage), 431);
        knownTypes.Add(typeof(BattleMechs.Client.Message.TimeMessage), 432);
        knownTypes.Add(typeof(BattleMechs.Client.Message.TutorialHighlights), 433);
        knownTypes.Add(typeof(BattleMechs.Client.Message.UpgradeResponse), 434);
        knownTypes.Add(typeof(BattleMechs.Client.Message.VerifyIdentityMessage), 435);
        knownTypes.Add(typeof(BattleMechs.Client.Message.VerifyPurchaseResponse), 436);
        // VideoAdWatchedMessage takes 437 and closes the third range: 437 − 289 + 1 = 149 entries.
        knownTypes.Add(typeof(BattleMechs.Client.Message.VideoAdWatchedMessage), 437);
        // The last range, 438 to 463, mixes namespaces from the Api and Message trees and one
        // system type, so range alone does not identify a namespace.
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanMembershipStatus), 438);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Clans.ClanValidationResult), 439);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.NotificationType), 440);
        // KeyValuePair<string, string> is a closed generic from System.Collections.Generic. Any
        // other KeyValuePair instantiation is a different key and is absent here.
        knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, string>), 441);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GameMode), 442);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Matchmaking2.GameType), 443);
        knownTypes.Add(typeof(BattleMechs.Client.Api.V1.Players.PlayerOnlineState), 444);
        knownTypes.Add(typeof(BattleMechs.Client.Message.RepairType), 445);
        // WalletUpdateMessage from the Chest namespace owns 446. No other Chest type is listed.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Chest.WalletUpdateMessage), 446);
        knownTypes.Add(typeof(BattleMechs.Client.Message.CustomParamsMessage), 447);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Store), 448);
        knownTypes.Add(typeof(BattleMechs.Client.Message.AppsflyerData), 449);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.BattleResult), 450);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Battle.Event.FinishType), 451);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Buff.BattleBuffKind), 452);
        knownTypes.Add(typeof(BattleMechs.Client.Message.UpgradeType), 453);
        // ContentItemInfo owns 454, the element of the collection at 344.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo), 454);
        knownTypes.Add(typeof(BattleMechs.Client.Message.ModeParams), 455);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Item.OfferItemEquipMessage), 456);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Item.OfferItemShardsMessage), 457);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.OfferMessage), 458);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Popup.PopupMessage), 459);
        // OfferPriceRealMessage owns 460, while OfferPriceMessage (395) and
        // OfferPriceVirtualMessage (396) sit in the third range. Related names do not imply
        // adjacent ids.
        knownTypes.Add(typeof(BattleMechs.Client.Message.Offer.Price.OfferPriceRealMessage), 460);
        knownTypes.Add(typeof(BattleMechs.Client.Message.Rarity), 461);
        knownTypes.Add(typeof(BattleMechs.Client.Message.DropItem), 462);
        // RenameError takes 463, the highest id in the table, closing the last range at 463 − 438
        // + 1 = 26 entries. The next unused number is 464, and one more entry would exceed the
        // initial capacity by exactly one.
        knownTypes.Add(typeof(BattleMechs.Client.Message.RenameError), 463);
    }
}
