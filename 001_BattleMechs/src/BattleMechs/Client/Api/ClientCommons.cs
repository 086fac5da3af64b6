/*
 * Declares the shared vocabulary of the game client: notification and error codes, request route
 * strings for the backend, protobuf-net data classes for clan data, and the enums and bit-width
 * constants that battle code works with. Nothing here holds state or runs logic; each type is an
 * interface, enum, constant holder, plain data class or struct, used by code that switches on the
 * codes or sends the strings. Most enums carry explicit numbers, and some ranges mix server-sent
 * values with numbers the client assigns to itself, so a reused number would collide with an
 * existing meaning.
 */
namespace BattleMechs.Client.Api
{
    /// <summary>
    /// Contract for a notification that exposes a readable and writable ResponsibleId string;
    /// nothing here limits its format or says whether it may be null.
    /// </summary>
    public interface INotification
    {
        string ResponsibleId { get; set; }
    }
}

namespace BattleMechs.Client.Api
{
    /// <summary>
    /// Pairs a read-only flag with a read-only value, so a caller can tell a value that was given
    /// apart from one that was not, even when the given value equals default(T), such as 0 for an
    /// int.
    /// </summary>
    public interface IOptionalProperty<T>
    {
        bool IsSpecified { get; }
        T Value { get; }
    }
}

namespace BattleMechs.Client.Api.V1
{
    /// <summary>
    /// Codes are grouped by thousands: 1000s text messages, 2000s clan, squad, duel and matchmaking
    /// events, 3000s inbox, 5000 reset, and 9000s the client's own. Any int casts to this type
    /// without error, including skipped numbers such as 2010 or 2015, so a switch over it needs a
    /// default branch.
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Unknown is default(NotificationType), so an unassigned field or a zero received from
        /// elsewhere reads as Unknown.
        /// </summary>
        Unknown = 0,

        TextMessage         = 1001,
        SystemTextMessage   = 1002,

        /// <summary>
        /// Clan events run 2001–2007, and the squad events below continue straight on from 2008.
        /// </summary>
        ClanInviteStateChanged      = 2001,
        ClanRequestStateChanged     = 2002,
        ClanParticipantRegistered   = 2003,
        ClanParticipantRemoved      = 2004,
        ClanParticipantRoleChanged  = 2005,
        ClanPropertiesChanged       = 2006,
        ClanDisbanded               = 2007,

        SquadChanged                = 2008,
        SquadJoinedMatchMaking      = 2009,
        /// <summary>
        /// 2010 is skipped between SquadJoinedMatchMaking and GameRoomCreated.
        /// </summary>
        GameRoomCreated             = 2011,
        SquadInviteReceived         = 2012,
        SquadLeftMatchMaking        = 2013,
        SquadMemberKicked           = 2014,

        /// <summary>
        /// 2015 is skipped before these two matchmaking codes.
        /// </summary>
        MatchMakingSessionInvalidated   = 2016,
        KickedFromMatchmaking           = 2017,

        /// <summary>
        /// Duel events take 2018–2022; 2023–2029 are unused before MatchmakingStateUpdated.
        /// </summary>
        KickedFromDuel              = 2018,
        DuelChanged                 = 2019,
        DuelOpponentInviteReceived  = 2020,
        DuelMateInviteReceived      = 2021,
        KickedFromDuelByOtherPeer   = 2022,

        MatchmakingStateUpdated = 2030,

        ClientReset = 5000,

        /// <summary>
        /// The five inbox codes marked obsolete produce a build warning where referenced, not an
        /// error, since no error flag is passed; their messages point to the Inbox.InboxMessage
        /// type.
        /// </summary>
        [System.Obsolete("Сообщения инбокса теперь передаются через BattleMechs.Client.Api.V1.Inbox.InboxMessage")]
        Readed      = 3000,

        [System.Obsolete("Сообщения инбокса теперь передаются через BattleMechs.Client.Api.V1.Inbox.InboxMessage")]
        Removed     = 3001,

        [System.Obsolete("Сообщения инбокса теперь передаются через BattleMechs.Client.Api.V1.Inbox.InboxMessage")]
        News        = 3004,

        [System.Obsolete("Сообщения инбокса теперь передаются через BattleMechs.Client.Api.V1.Inbox.InboxMessage")]
        BirthDay    = 3005,

        [System.Obsolete("Сообщения инбокса теперь передаются через BattleMechs.Client.Api.V1.Inbox.InboxMessage")]
        Festival    = 3007,

        /// <summary>
        /// InboxNewMessage is the one 3000s code not marked obsolete, and its 3006 falls between
        /// the obsolete BirthDay (3005) and Festival (3007).
        /// </summary>
        InboxNewMessage = 3006,

        /// <summary>
        /// The client's own clan notices (LocalClanMailMessage), never sent by the server.
        /// </summary>
        ToClanSendRequestCanceled = 9001,
        ClanInvitationAccepted = 9002,
        /// <summary>
        /// An invite of the clan's cancelled or turned down (the invite lists reload on them); no
        /// sender of them is in this tree, so their numbers are the client's own.
        /// </summary>
        ClanInviteCanceled = 9003,
        ClanInviteRejected = 9004,

        /// <summary>
        /// Clan changes after which the cached player profiles (PlayerProfileStorageService) are
        /// stale; no sender of them is in this tree, so their numbers are the client's own.
        /// </summary>
        CLAN_AURA_CHANGED = 9181,
        CLAN_RANK_CHANGED = 9182,
        CLAN_ROLE_CHANGED = 9183,
        CLAN_MEMBER_BANNED = 9184,
        CLAN_MEMBER_KICKED = 9185
    }

    /// <summary>
    /// The underlying type is byte, so each code must fit in 0–255; the three codes here are listed
    /// out of numeric order (254, 245, 255).
    /// </summary>
    public enum PushNotificationEventParameterCode : byte
    {
        Type = 254,
        Data = 245,
        ChannelMessageEnvelop = 255,
    }

    /// <summary>
    /// Each route is spelled out in full rather than built from its nested class name, so prefixes
    /// differ between groups ("v1/", "clan/", "inbox-v1/", "squads-v2/", and others). These are
    /// const strings, which C# copies into every assembly that uses them, so changing a value takes
    /// effect there only after those assemblies are rebuilt.
    /// </summary>
    public static class Routing
    {
        public const string PublishChatMessage      = "v1/publish_chat_message";
        /// <summary>
        /// The V2 route is kept alongside the original publish route, and both are available to
        /// callers.
        /// </summary>
        public const string PublishChatMessageV2    = "v1/publish_chat_message_v2";
        public const string GetPersistentMessages   = "v1/get_persistent_messages";
        public const string DeletePersistentMessages = "v1/delete_persistent_messages";

        public const string ServerTime = "v1/server_time";

        /// <summary>
        /// Most clan routes sit under "v1/clan/", while the three routes below GetClansOfFriends
        /// start with "clan/" and have no version prefix.
        /// </summary>
        public static class Clans
        {
            public const string AssignRole              = "v1/clan/assign_role";
            public const string ChangeProperties        = "v1/clan/change_properties";
            public const string Lookup                  = "v1/clan/lookup";
            public const string Settings                = "v1/clan/settings";
            public const string FindPlayers             = "v1/clan/players-search";
            /// <summary>
            /// The whitespace before this initializer is a tab, which makes no difference to the
            /// value.
            /// </summary>
            public const string ValidateClanProperties	= "v1/clan/validate_properties";
            public const string PublishChatMessage      = "v1/clan/publish_chat_message";

            public const string GetClansOfFriends = "clan/clans-of-friends";
            public const string GetRecommendedClans = "clan/recommended-clans";
            public const string GetLeagueTop = "clan/get-league-top";

            public static class Festival
            {
                private const string Root = "v1/clan/festival";
                public const string DonateFunds = "v1/clan/festival/donate_funds";
                public const string GetInfo = "v1/clan/festival/get_info";
            }
        }

        /// <summary>
        /// Duel routes use hyphenated action names, and opponent invites and mate invites each have
        /// their own accept, cancel and reject routes.
        /// </summary>
        public static class Duels
        {
            public const string Create              = "v1/duels/create";
            public const string Get                 = "v1/duels/get";
            public const string InviteOpponent      = "v1/duels/invite-opponent";
            public const string AcceptOpponentInvite = "v1/duels/accept-opponent-invite";
            public const string CancelOpponentInvite = "v1/duels/cancel-opponent-invite";
            public const string RejectOpponentInvite = "v1/duels/reject-opponent-invite";
            public const string InviteMate          = "v1/duels/invite-mate";
            public const string AcceptMateInvite    = "v1/duels/accept-mate-invite";
            public const string CancelMateInvite    = "v1/duels/cancel-mate-invite";
            public const string RejectMateInvite    = "v1/duels/reject-mate-invite";
            public const string Leave               = "v1/duels/leave";
            public const string Kick                = "v1/duels/kick";
            public const string ChangeTeamLeader    = "v1/duels/change-team-leader";
            public const string SetDuelPreferences  = "v1/duels/set-duel-preferences";
            public const string Ready               = "v1/duels/ready";
            public const string Unready             = "v1/duels/unready";
            public const string RejoinAfterBattle   = "v1/duels/rejoin-after-battle";
        }

        /// <summary>
        /// Inbox routes use PascalCase action names after "inbox-v1/", spelled exactly as written,
        /// including MarkAsReaded.
        /// </summary>
        public static class Inbox
        {
            public const string GetInbox        = "inbox-v1/GetInbox";
            public const string GetInboxV2      = "inbox-v1/GetInboxV2";
            public const string Remove          = "inbox-v1/Remove";
            public const string MarkAsReaded    = "inbox-v1/MarkAsReaded";
            public const string MarkAsFavorite  = "inbox-v1/MarkAsFavorite";
        }

        public static class Leagues
        {
            public const string GetCurrentDivisionScoreboard    = "leagues/GetCurrentDivisionScoreboard";
            public const string GetDivisions                    = "leagues/GetDivisions";
            public const string GetDivisionsV2                  = "leagues/GetDivisionsV2";
            public const string GetPlayersScoreboard            = "leagues/GetPlayersScoreboard";
            public const string GetTopPlayersScoreboard         = "leagues/GetTopPlayersScoreboard";
            /// <summary>
            /// Marked obsolete, so referencing this route produces a build warning; the other
            /// league routes are not marked.
            /// </summary>
            [System.Obsolete("Можно удалить после релиза клановых лиг на всех платформах")]
            public const string GetEndSeasonTransaction         = "leagues/GetEndSeasonTransaction";
            public const string GetRewards                      = "leagues/GetRewards";
            public const string CheatBattle                     = "leagues/CheatBattle";
        }

        /// <summary>
        /// Matchmaking routes have no version prefix, and State sits beside the join and leave
        /// pair.
        /// </summary>
        public static class Matchmaking
        {
            public const string Join        = "matchmaking/join";
            public const string Leave       = "matchmaking/leave";

            public const string State       = "matchmaking/state";
        }

        public static class Player
        {
            public const string GetPlayerInfo           = "v1/player/get-player-info";
            public const string GetPlayerInfoMultiStore = "v1/player/get-player-info-multi-store";
            public const string ViewInfo                = "v1/player/view-info";
            public const string Search                  = "player/search";
        }

        public static class Referral
        {
            public const string GetList = "referral/list";
        }

        /// <summary>
        /// Squad routes use the "squads-v2/" prefix and largely match the Duels group: create, get,
        /// invite handling, leave, kick, leader change and rejoin after battle.
        /// </summary>
        public static class Squads
        {
            public const string Create          = "squads-v2/create";
            public const string Get             = "squads-v2/get";
            public const string Invite          = "squads-v2/invite";
            public const string AcceptInvite    = "squads-v2/accept-invite";
            public const string CancelInvite    = "squads-v2/cancel-invite";
            public const string RejectInvite    = "squads-v2/reject-invite";
            public const string Leave           = "squads-v2/leave";
            public const string Kick            = "squads-v2/kick";
            public const string ChangeLeader    = "squads-v2/change-leader";
            public const string JoinMatchMaking = "squads-v2/join-matchmaking";
            public const string LeaveMatchMaking = "squads-v2/leave-matchmaking";
            public const string RejoinAfterBattle = "squads-v2/rejoin-after-battle";
        }

        public static class Support
        {
            public const string Info = "v1/support/info";
        }
    }
}

namespace BattleMechs.Client.Api.V1.Clans
{
    /// <summary>
    /// A protobuf-net contract with two DateTime members marked IsRequired, so both are written
    /// even when they hold default(DateTime).
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public class ClanExpansionSettings
    {
        /// <summary>
        /// The field numbers 1 and 2, not the property names or their order, identify these members
        /// in serialized data, so changing a number breaks reading data written with the old one.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public System.DateTime AvailableFrom { get; set; }
        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public System.DateTime AvailableTo { get; set; }
    }

    /// <summary>
    /// No member here is marked IsRequired, so a Scores of 0 and a missing Scores both read back as
    /// 0 and cannot be told apart.
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public class PlayerLeague
    {
        /// <summary>
        /// Tags 1 to 4 fix each member's identity in serialized data; a new member needs a new tag
        /// rather than a reused one.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public Leagues.DivisionLite Division { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Scores { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int LegendaryTrophies { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public int ClanScoresContribution { get; set; }
    }
}

namespace BattleMechs.Client.Api.V1.Clans
{
    /// <summary>
    /// The four non-zero states match ResponseError's CLAN_INVITE_INVALID_STATE_* and
    /// CLAN_REQUEST_INVALID_STATE_* codes (47–54), which name the same four states. Unknown (0) is
    /// the default value.
    /// </summary>
    public enum ClanMembershipStatus
    {
        Unknown = 0,

        UnderConsideration = 1,
        Accepted = 2,
        Rejected = 3,
        Removed = 4,
    }

    /// <summary>
    /// The name is spelled ClanPropery as declared. Its three properties match the CLAN_NAME,
    /// CLAN_ABBR and CLAN_SLOGAN error codes (27–36) in ResponseError.
    /// </summary>
    public enum ClanPropery
    {
        Name = 0,
        Abbreviation = 1,
        Slogan = 2
    }

    /// <summary>
    /// Valid is 0, which makes it default(ClanValidationResult), so a result field that was never
    /// assigned reads as Valid.
    /// </summary>
    public enum ClanValidationResult
    {
        Valid = 0,
        TooShort = 1,
        TooLong = 2,
        InBlackList = 3,
        NotUnique = 4,
    }
}

namespace BattleMechs.Client.Api.V1.Duels
{
    /// <summary>
    /// No member is numbered 0, so an unassigned Relation holds 0, which matches no name and which
    /// Enum.IsDefined reports as undefined.
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum Relation
    {
        Friend = 1,
        Clan = 2,
        History = 3,
        Id = 4,
    }
}

namespace BattleMechs.Client.Api.V1.Matchmaking2
{
    /// <summary>
    /// Numbering starts at 1, so default(GameMode) is 0, which names no mode.
    /// </summary>
    public enum GameMode
    {
        Domination = 1,
        BeaconRush = 2,
        TeamDeathmatch = 3,
        KingOfTheHill = 4,
        FreeForAll = 5
    }

    /// <summary>
    /// Unknown is 0 and the default value.
    /// </summary>
    public enum GameType
    {
        Unknown = 0,
        WithBots = 1,
        Default = 2,
        Skirmish = 3,
        /// <summary>
        /// Named only by ServerBalanceService (a training match takes the training balance); 4 is
        /// the next free number.
        /// </summary>
        Training = 4,
        /// <summary>
        /// Named only by HangarBasedMatchmaker (a king-of-the-hill match with bots loads the bot
        /// match prefab); 5 is the next free number.
        /// </summary>
        KingOfTheHill1WithBots = 5,
    }
}

namespace BattleMechs.Client.Api.V1.Players
{
    /// <summary>
    /// Offline is 0, so an unassigned state reads as Offline.
    /// </summary>
    public enum PlayerOnlineState
    {
        Offline = 0,
        Battle = 1,
        Hangar = 2,
    }
}

namespace BattleMechs.Client.Api.V1.Squads2
{
    /// <summary>
    /// A separate type from Duels.Relation. It shares the numbers 1–3 with the same names but has
    /// no Id member, so a Duels.Relation.Id cast to this type gives 4, which names no member here.
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum Relation
    {
        Friend = 1,
        Clan = 2,
        History = 3,
    }
}

namespace BattleMechs.Client.Api.V1.Support
{
    /// <summary>
    /// The labels are display strings. nameof(Level) yields "Level", so entries using nameof equal
    /// their own member name, as with "PS4" and "Switch", while the others carry spaced text such
    /// as "Days in game".
    /// </summary>
    public static class PlayerSupportInfoAttributes
    {
        public const string Level = nameof(Level);
        public const string Premium = nameof(Premium);
        public const string DaysInGame = "Days in game";
        public const string ProfileId = "Profile ID";
        public const string PlayerIp = "Player IP";
        public const string PlayerName = "Player Name";
        public const string LeagueDivision = "League Division";
        public const string LeagueRating = "League Rating";
        public const string ClanMember = "Clan Member";
        public const string ClanId = "Clan ID";
        /// <summary>
        /// One label for each store or platform the player may be linked to.
        /// </summary>
        public const string GameCenter = "Game Center";
        public const string GooglePlay = "Google Play";
        public const string Amazon = "Amazon";
        public const string Steam = "Steam";
        public const string Facebook = "Facebook";
        public const string Winstore = "Windows Store";
        public const string Macstore = "Mac App Store";
        public const string Standalone = "Standalone";
        public const string Xbox = "Xbox";
        public const string PS4 = nameof(PS4);
        public const string Switch = nameof(Switch);
        public const string LastBattleId = "Last Battle ID";
        /// <summary>
        /// Currency labels share a "Currency " prefix followed by the currency's name.
        /// </summary>
        public const string CurrencyHard = "Currency Hard";
        public const string CurrencySoft = "Currency Soft";
        public const string CurrencyWp = "Currency WP";
        public const string CurrencyInfluence = "Currency Influence";
        public const string CurrencyFestival = "Currency Festival";
        public const string LeaverQueue = "Leaver Queue";
        public const string LeaverMarks = "Leaver Marks";
    }
}

namespace BattleMechs.Client.Game
{
    /// <summary>
    /// Backed by byte, so every value must stay in 0–255. Values are not declared in numeric order:
    /// Ability5–8 come last in the list, but Enum.GetValues returns members sorted by value, so it
    /// places them between Ability4 and Ability9.
    /// </summary>
    public enum AbilityType : byte
    {
        Undefined = 0,
        Ability1 = 1,
        Ability2 = 2,
        Ability3 = 3,
        Ability4 = 4,
        Ability9 = 9,
        EnergyShield = 10,
        EnergyShieldWithRestore = 11,
        EnergyShieldWithDamageBuff = 12,

        /// <summary>
        /// ModuleN is numbered 20 + N; for example, Module3 is 23.
        /// </summary>
        Module1 = 21,
        Module2 = 22,
        Module3 = 23,
        Module4 = 24,
        Module5 = 25,
        Module6 = 26,
        Module7 = 27,
        Module8 = 28,
        Module9 = 29,

        /// <summary>
        /// These four sit at 31–34, so 30 and 13–20 are unused.
        /// </summary>
        Heal = 31,
        Root = 32,
        Antistealth = 33,
        DarkZone = 34,
        Ability5 = 5,
        Ability6 = 6,
        Ability7 = 7,
        Ability8 = 8
    }

    public enum ChargeType : byte
    {
        None = 0,
        DeathMark = 1,
        EmbeddedWeapon = 2,
    }

    /// <summary>
    /// Bit widths for packing values into a fixed number of bits; an N-bit field holds 0 to 2^N −
    /// 1. With 6 bits, actor ids range over 0–63. A 3-bit weapon index covers 0–7, which is exactly
    /// MaxWeaponCountPerActorV2 (8), so raising that count past 8 also requires raising the index
    /// width.
    /// </summary>
    public static class CommonClientConstants
    {
        public const int NetActorIdBitsCount            = 6;
        public const int MaxWeaponCountPerActorV2       = 8;
        public const int MaxWeaponIndexBitCountV2       = 3;
        public const int MaxIsDotBitCount               = 1;

        /// <summary>
        /// Twelve bits hold 0–4095, eight hold 0–255, and four hold 0–15.
        /// </summary>
        public const int DistanceBitsCount              = 12;
        public const int HitsBitsCount                  = 8;
        public const int AoeBitsCount                   = 4;
        public const int ShootTimeBitsCount             = 12;
    }

    /// <summary>
    /// Each effect has an even number and its immune form the next odd one; for example, Root is 2
    /// and RootImmune is 3. This pattern holds for every pair from None/Immune (0/1) up to
    /// BattleBorn/BattleBornImmune (14/15).
    /// </summary>
    public enum EffectKind : byte
    {
        None = 0,
        Immune = 1,
        Root = 2,
        RootImmune = 3,
        Suppression = 4,
        SuppressionImmune = 5,
        LastStand = 6,
        LastStandImmune = 7,
        DamageOverTime = 8,
        DamageOverTimeImmune = 9,
        DeathMark = 10,
        DeathMarkImmune = 11,
        DeathMarkDebuff = 12,
        DeathMarkDebuffImmune = 13,
        BattleBorn = 14,
        BattleBornImmune = 15
    }

    public enum FinishReason : byte
    {
        None = 0,
        Kills = 1,
        Timeout = 2,
        Scores = 3,
        Busy = 4
    }

    /// <summary>
    /// Draw is 0 and is therefore the default result.
    /// </summary>
    public enum FinishResult : byte
    {
        Draw = 0,
        Win = 1,
        Lose = 2
    }

    /// <summary>
    /// A mutable struct, so assignment copies both fields: raising Count on a copy taken from a
    /// list element leaves the element itself unchanged. default(Frags) has SessionId 0 and Count
    /// 0.
    /// </summary>
    public struct Frags
    {
        public int SessionId;
        public int Count;
    }

    /// <summary>
    /// The members from Physical to Dot are distinct powers of two, but the type has no [Flags]
    /// attribute, so a combined value such as Physical | Energy prints as "5" instead of a list of
    /// names.
    /// </summary>
    public enum ImpactType
    {
        None = 0,
        Physical = 1,
        Missiles = 2,
        Energy = 4,
        Special = 8,
        Heal = 0x10,
        Dot = 0x20,
        All = -2147483647
    }

    /// <summary>
    /// DarkZone is 1 here but 34 in AbilityType, so casting between the two types by number does
    /// not keep its meaning.
    /// </summary>
    public enum MapObjectType : byte
    {
        None = 0,
        DarkZone = 1
    }

    /// <summary>
    /// Each input stat sits 3 above its outgoing stat: Damage 3 → InputDamage 6, DamageEShield 4 →
    /// InputDamageEShield 7, and DamageShield 5 → InputDamageShield 8.
    /// </summary>
    public enum StatType : byte
    {
        None = 0,
        Armor = 1,
        Penetration = 2,
        Damage = 3,
        DamageEShield = 4,
        DamageShield = 5,
        InputDamage = 6,
        InputDamageEShield = 7,
        InputDamageShield = 8,

        Hp = 9
    }
}

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// An implementer returns a mutable List; whether it is a new list or a shared one is left to
    /// the implementation.
    /// </summary>
    public interface INotificationMessage
    {
        System.Collections.Generic.List<NotificationMessage> GetNotifications();
    }

    public enum ModuleSlotType
    {
        ACTIVE = 0,
        PASSIVE = 1,
        TEMPORAL = 2
    }

    /// <summary>
    /// Each tab name is an uppercase string equal to the name of its own constant.
    /// </summary>
    public static class QuestTab
    {
        public const string DAILY = "DAILY";
        public const string BONUS = "BONUS";
        public const string CLAN = "CLAN";
    }

    /// <summary>
    /// No member has an explicit number, so they take 0–3 in declaration order (BAD_WORDS is 3).
    /// Adding a member before the last one shifts the numbers of every member after it.
    /// </summary>
    public enum RenameError
    {
        WRONG_LENGTH,
        BAD_SYMBOLS,
        NON_UNIQUE,
        BAD_WORDS
    }

    /// <summary>
    /// XmlSerializer writes enum values by member name (such as TIME), not by number, and when this
    /// type is serialized as the root, the element is named "repairType". Renaming a member
    /// therefore changes the XML it produces and reads.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("repairType")]
    public enum RepairType
    {
        TIME = 0,
        RESERVED = 1,
        MONEY = 2
    }

    /// <summary>
    /// Every member has an explicit number, and existing numbers must not change or be reused. 42,
    /// 63 and 64 are unused, and the highest server number is 107.
    /// </summary>
    public enum ResponseError
    {
        /// <summary>
        /// Because the server's faults carry error names that are parsed (see
        /// SQUAD_CANNOT_LEAVE_FROM_LEADER), a member's spelling matters as much as its number.
        /// Enum.Parse matches case-sensitively unless told to ignore case.
        /// </summary>
        UNKNOWN = 0,
        NOT_FOUND = 1,
        NOT_AUTHORIZED = 2,
        WRONG_ARGUMENT = 3,
        OLD_VERSION = 4,
        NOT_ENOUGH_MONEY = 5,
        LOG_SUBMISSION_TIME_EXCEEDED = 6,
        BATTLE_NOT_YET_CALCULATED = 7,
        ALREADY_IN_UPGRADE = 8,
        UPGRADES_COUNT_EXCEEDED = 9,
        NO_NEXT_LEVEL = 10,
        NO_SUCH_SUBSCRIPTION = 11,
        NOT_ENOUGH_TIME_ELAPSED = 12,
        NOT_ENOUGH_FREE_REPAIRS = 13,
        MECH_BROKEN = 14,
        PLAYER_LEVEL_LOWER = 15,
        MECH_LEVEL_LOWER = 16,
        NO_SUCH_SLOT_NUMBER = 17,
        SIGNATURE_MISMATCH = 18,
        RETRY_LATER = 19,
        ALREADY_ATTACHED = 20,
        ALREADY_DONE = 21,
        FORBIDDEN = 22,
        MAINTENANCE = 23,
        ACCOUNT_SUSPENDED = 24,
        WRONG_STATE = 25,
        PLAYER_NAME_IS_NOT_UNIQUE = 26,
        CLAN_NAME_TOO_SHORT = 27,
        CLAN_NAME_TOO_LONG = 28,
        CLAN_NAME_IN_BLACK_LIST = 29,
        CLAN_NAME_NOT_UNIQUE = 30,
        CLAN_ABBR_TOO_SHORT = 31,
        CLAN_ABBR_TOO_LONG = 32,
        CLAN_ABBR_IN_BLACK_LIST = 33,
        CLAN_SLOGAN_TOO_SHORT = 34,
        CLAN_SLOGAN_TOO_LONG = 35,
        CLAN_SLOGAN_IN_BLACK_LIST = 36,
        PLAYER_REACHED_MAX_REQUESTS_COUNT = 37,
        CLAN_OWNER_CAN_NOT_LEAVE_CLAN = 38,
        PLAYER_NOT_INVITED_IN_CLAN = 39,
        PLAYER_INVITED_IN_CLAN_EARLY = 40,
        PLAYER_IS_NOT_CLAN_PARTICIPANT = 41,
        CLAN_REACHED_MAX_PARTICIPANTS_COUNT = 43,
        CLAN_NOT_EXISTS = 44,
        CLAN_REQUEST_OF_MEMBERSHIP_NOT_FOUND = 45,
        CLAN_INVITE_OF_MEMBERSHIP_NOT_FOUND = 46,
        CLAN_INVITE_INVALID_STATE_UNDER_CONSIDERATION = 47,
        CLAN_INVITE_INVALID_STATE_ACCEPTED = 48,
        CLAN_INVITE_INVALID_STATE_REJECTED = 49,
        CLAN_INVITE_INVALID_STATE_REMOVED = 50,
        CLAN_REQUEST_INVALID_STATE_UNDER_CONSIDERATION = 51,
        CLAN_REQUEST_INVALID_STATE_ACCEPTED = 52,
        CLAN_REQUEST_INVALID_STATE_REJECTED = 53,
        CLAN_REQUEST_INVALID_STATE_REMOVED = 54,
        PLAYER_ALREADY_A_CLAN_PARTICIPANT = 55,
        CLAN_ABBR_NOT_UNIQUE = 56,
        CLAN_DISBANDED = 57,
        INVALID_CLIENT = 58,
        NOT_MODIFIED = 59,
        NO_DATA = 60,
        DUPLICATE_ENTRY = 61,
        SQUAD_HAS_NOT_FREE_SLOTS = 62,
        PLAYER_IS_NOT_SQUAD_LEADER = 65,
        PLAYER_IS_NOT_SQUAD_MEMBER = 66,
        SQUAD_IN_BATTLE = 67,
        SQUAD_NOT_EXISTS = 68,
        /// <summary>
        /// Named by the squad screen (SquadUI_V2); the server's faults carry the name, which
        /// HangarClient parses, so it takes an unused number of the squads' range.
        /// </summary>
        SQUAD_CANNOT_LEAVE_FROM_LEADER = 69,
        /// <summary>
        /// Declared among the squad codes but numbered 106, next to the EULA codes; Enum.GetValues
        /// lists it by value, after EULA_NEW_VERSION.
        /// </summary>
        WRONG_SESSION_ID = 106,
        /// <summary>
        /// 70 comes straight after 69, while 71 is declared further down as
        /// MATCH_MAKING_2_DUEL_ALL_MEMBERS_NOT_READY.
        /// </summary>
        SQUAD_HAS_NOT_ENOUGH_MEMBERS = 70,
        MM_SESSION_INVALID = 72,
        PLAYER_HAS_NOT_INVITE_TO_SQUAD = 73,
        SELL_DISABLED = 74,
        UPGRADE_IS_ACTIVE = 75,
        EMPTY_HANGAR_SLOT = 76,
        ROBOTS_NOT_EQUIPED = 77,
        NOT_RELATED = 78,
        NEED_AUTH_CODE = 79,
        PROFILE_MIGRATED = 80,
        OLD_OS_VERSION = 81,
        TIMEOUT = 82,
        WELCOME_BONUS_ALREADY_GOT = 83,
        MECH_NOT_FOUND = 84,
        EQUIP_NOT_FOUND = 85,
        ALREADY_HAS_SKIN = 86,
        INVITE_COOLDOWN = 87,
        NO_ACTIVE_FESTIVAL = 88,
        CLAN_REACHED_ALL_FESTIVAL_FEATURES = 89,
        MECH_NOT_AVAILABLE_BY_LEAGUE_SCORE = 90,
        EQUIP_NOT_AVAILABLE_BY_LEAGUE_SCORE = 91,
        /// <summary>
        /// The server's duel codes run 92–102, separate from the client's duel numbers from 160 on.
        /// </summary>
        DUEL_NOT_EXISTS = 92,
        DUEL_IS_IN_GAME = 93,
        NOT_DUEL_TEAM_LEADER = 94,
        DUEL_TEAM_IS_FULL = 95,
        NOT_INVITED_TO_DUEL_TEAM = 96,
        NOT_DUEL_TEAM_MEMBER = 97,
        DUEL_TEAM_NOT_BUILDING = 98,
        NOT_DUEL_MASTER = 99,
        DUEL_HAS_OPPONENT = 100,
        NOT_INVITED_TO_DUEL = 101,
        DUEL_NOT_BUILDING = 102,
        /// <summary>
        /// Named by the duel screen (DuelScreenPart): a team set ready while a mate is still only
        /// invited. Sent by name as SQUAD_CANNOT_LEAVE_FROM_LEADER is; an unused number.
        /// </summary>
        MATCH_MAKING_2_DUEL_ALL_MEMBERS_NOT_READY = 71,
        IRRELEVANT_CLAN_CANDIDATE = 103,
        EULA_NOT_ACCEPTED = 104,
        EULA_NEW_VERSION = 105,
		PRICE_MISMATCH = 107,

        /// <summary>
        /// From 108 on: results of the client's own sale checks (CanBeSoldError), never sent by
        /// the server. NO_ERROR means the item can be sold.
        /// </summary>
        NO_ERROR = 108,
        MECH_IS_FORBIDDEN = 109,
        ITEMS_SALE_NOT_ENABLED = 110,
        MECH_IS_UPGRADING = 111,
        ITEMS_HAS_HARD_UPGRADES = 112,
        ITEM_UNAVAILABLE_MARKET = 113,
        ITEM_SALE_NOT_ALLOWED = 114,
        ITEM_UPGRADED = 115,
        ITEM_CAN_BE_EQUIPPED = 116,
        MODULE_NOT_IN_SHOP = 117,
        ITEM_IS_EQUIPPED = 118,
        ITEM_IS_UPGRADING = 119,
        MECH_NOT_FULLY_EQUIPPED = 120,

        /// <summary>
        /// The clan service's answers to join requests and invites, as the clan screens name them
        /// (numbers of this client's own).
        /// </summary>
        Not_enough_requirements_for_join = 121,
        Player_is_already_clan_member = 122,
        No_free_space_in_clan = 123,
        Player_already_has_send_clan_request = 124,
        Clan_was_disbanded = 125,

        /// <summary>
        /// The squad popup's answer for a player whose account plays on another device.
        /// </summary>
        PlayerAlreadyInSquad = 126,
        /// <summary>
        /// 127 and 128 follow PlayerAlreadyInSquad's 126 in order, ahead of the upgrade
        /// controller's 129 and 130.
        /// </summary>
        QualityXmlUnmodified = 127,
        InvalidCdnConfiguration = 128,

        /// <summary>
        /// The upgrade controller's own failures: an item of no kind it upgrades, and a purchase
        /// the wallet didn't make (numbers of this client's own).
        /// </summary>
        WRONG_REQUEST = 129,
        CLIENT_ERROR = 130,

        /// <summary>
        /// The duel service's answers that the duel error popup explains (numbers of this client's own).
        /// </summary>
        SESSION_INVALID = 160,
        /// <summary>
        /// 131–159 are unused before this duel block, which runs 160–166, and 167–179 are unused
        /// before the advertising code.
        /// </summary>
        DUEL_PLAYER_ALREADY_INVITED_TO_DUEL = 161,
        DUEL_NOT_TEAMMATE = 162,
        DUEL_IS_OVER = 163,
        DUEL_TEAM_FULL = 164,
        DUEL_INVITE_EXPIRED = 165,
        DUEL_INVITE_NOT_FOUND = 166,

        /// <summary>
        /// The server's refusal of an advertising campaign (an invite) for the player's level
        /// (AppsFlyerService).
        /// </summary>
        ERR_ADVERTISING_INVITE_PLAYER_LEVEL = 180,

        /// <summary>
        /// A festival request refused because the festival's state on the server is not the one the
        /// client knows (AbstractGachaFestival loads the festival settings again).
        /// </summary>
        FESTIVAL_WRONG_STATUS = 190
    }
}
