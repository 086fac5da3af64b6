/*
 * Shared string keys and names: parameter keys for the profile, clanmate bank and buff shop
 * screens, FFA naming modes, selection and sale entries, and fixed scene, lottery style and league
 * names.
 */
using BattleMechs.Services.Feature;
using ClientCommon.Economy.Cost;
using UnityEngine;

namespace Game.Core
{
    internal static class GameConstants
    {
        public const string ProfileScreenPlayerIdKey = "player_id";
        public const string ProfileScreenPlayerStoreKey = "player_store";
        /// <summary>
        /// Has the same value as ProfileScreenPlayerIdKey, so the two constants are interchangeable
        /// wherever they are used as keys.
        /// </summary>
        public const string BankClanmateScreenPlayerIdKey = "player_id";
        public const string BankClanmateScreenPlayerNameKey = "player_name";
        public const string BankClanmateScreenSourceKey = "clanmate_purchase_source";
        public const string BankClanmateScreenBattleIdKey = "clanmate_purchase_battle_id";

        public const string FirstSceneName = "Menu";

        public const string LotteryStyleIdDefault = "DEFAULT";

        public const string HudSettingsLockOnTargetKey = "lockOnTarget";

        /// <summary>
        /// The two FFA actor naming mode values go with the MatchCustomParamsFfaNamingModeKey key
        /// below.
        /// </summary>
        public const string FfaActorsNickNameMode = "NickName";
        public const string FfaActorsEnemyNumberMode = "EnemyNumber";
        public const string MatchCustomParamsFfaNamingModeKey = "ffaNamingModeKey";
        
        /// <summary>
        /// The spelling ChoosenBuffId is part of the string value, so correcting it changes the key
        /// itself.
        /// </summary>
        public const string ChoosenBuffId = "ChoosenBuffId";
        public const string ConflictedBuffIds = "ConflictedBuffIds";
        public const string BuffShopModeId = "BuffShopModeId";
        public const string BuffShopFilterId = "BuffShopFilterId";
        
        public const string SelectedFullInfo = "SelectedFullInfo";
        public const string SelectedMechFullInfo = "SelectedMechFullInfo";
        public const string ItemsOnSale = "ItemsOnSale";
        public const string ItemsForSaleQuantity = "ItemsForSaleQuantity";

        public const string IsSquadKey = "IsSquad";
        public const string AnalyticsSourceKey = "AnalyticsSource";

        public const string ChampionLeagueName = "CHAMPION";
    }
}
