/*
 * Lists product kinds as an obsolete enum that XmlSerializer reads and writes under the root
 * element productType.
 */
namespace VelmeNix.Client.Message {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Product Types
    /// </summary>
    [XmlRoot("productType")]
    [Obsolete("Do not use this enum, it will be removed in future releases. Use ProductTypes instead")]
    public enum ProductType {
        /// <summary>
        /// Without XmlEnum attributes, members serialize by their exact names, and numeric values
        /// count up from zero in declaration order, so inserting or reordering members shifts every
        /// later value.
        /// </summary>
        GOLD,
        PREMIUM,
        CLANMATE_GOLD,
        CLANMATE_PREMIUM,
        STARTER_PACK,
        SILVER,
        FAKE,
        PROMO,
        PUMPKIN,
        SNOWFLAKE,
        CLANMATE_SNOWFLAKE,
        LUNAR_COIN,
        CLANMATE_LUNAR_COIN,
        JULY4_TOKEN,
        CLANMATE_JULY4_TOKEN,
        OFFER,
        INFLUENCE
    }
}
