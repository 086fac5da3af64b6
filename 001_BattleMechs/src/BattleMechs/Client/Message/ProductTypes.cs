/*
 * String constants for product type names; each value is identical to its constant name.
 */
namespace BattleMechs.Client.Message
{
    public class ProductTypes
    {
        /// <summary>
        /// As const strings, these values are copied into calling code at compile time, so changing
        /// a value requires rebuilding the callers.
        /// </summary>
        public const string GOLD = "GOLD";
        public const string PREMIUM = "PREMIUM";
        /// <summary>
        /// CLANMATE_ variants exist only for gold, premium, snowflake, lunar coin, July 4 token and
        /// gacha token; the other types have none.
        /// </summary>
        public const string CLANMATE_GOLD = "CLANMATE_GOLD";
        public const string CLANMATE_PREMIUM = "CLANMATE_PREMIUM";
        public const string STARTER_PACK = "STARTER_PACK";
        public const string SILVER = "SILVER";
        public const string FAKE = "FAKE";
        public const string OFFER = "OFFER";
        public const string INFLUENCE = "INFLUENCE";
        public const string PROMO = "PROMO";
        public const string PUMPKIN = "PUMPKIN";
        public const string SNOWFLAKE = "SNOWFLAKE";
        public const string CLANMATE_SNOWFLAKE = "CLANMATE_SNOWFLAKE";
        public const string LUNAR_COIN = "LUNAR_COIN";
        public const string CLANMATE_LUNAR_COIN = "CLANMATE_LUNAR_COIN";
        public const string JULY4_TOKEN = "JULY4_TOKEN";
        public const string CLANMATE_JULY4_TOKEN = "CLANMATE_JULY4_TOKEN";
        public const string GACHA_TOKEN = "GACHA_TOKEN";
        public const string CLANMATE_GACHA_TOKEN = "CLANMATE_GACHA_TOKEN";
        public const string SHARDS = "SHARDS";
        public const string ROYALE_TOKEN = "ROYALE_TOKEN";
        public const string BUFFS = "BUFFS";
        public const string MODULE_CHARGE = "MODULE_CHARGE";
    }
}
