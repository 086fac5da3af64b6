// The generated formatters that GeneratedResolverGetFormatterHelper names but the generated code
// lacks; each hands its type on to MessagePack's standard resolver (HandOnFormatter).

#pragma warning disable 612, 618

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    /// <summary>
    /// Sealed and empty: every read and write for AbstractMessage comes from
    /// HandOnFormatter&lt;T&gt;, with T fixed here.
    /// </summary>
    public sealed class AbstractMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.AbstractMessage>
    {
    }

    /// <summary>
    /// Closes the generic base over AllTypesMessage; sealed, so no subclass can change it.
    /// </summary>
    public sealed class AllTypesMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.AllTypesMessage>
    {
    }

    /// <summary>
    /// AnalyticBundle goes through the same inherited path, with nothing overridden.
    /// </summary>
    public sealed class AnalyticBundleFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.AnalyticBundle>
    {
    }

    /// <summary>
    /// The type argument BadgeResponseMessage alone decides what this formatter handles.
    /// </summary>
    public sealed class BadgeResponseMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.BadgeResponseMessage>
    {
    }

    /// <summary>
    /// For BeanWithId: empty body, behaviour wholly inherited from the generic base.
    /// </summary>
    public sealed class BeanWithIdFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.BeanWithId>
    {
    }

    /// <summary>
    /// Name follows the pattern message type plus Formatter, here BotGameDamageModifiers.
    /// </summary>
    public sealed class BotGameDamageModifiersFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.BotGameDamageModifiers>
    {
    }

    /// <summary>
    /// The helper refers to this name, so renaming the class breaks that reference.
    /// </summary>
    public sealed class ButtonSettingsMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ButtonSettingsMessage>
    {
    }

    /// <summary>
    /// ConfigIntRange is handled by the base class with no overrides.
    /// </summary>
    public sealed class ConfigIntRangeFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ConfigIntRange>
    {
    }

    /// <summary>
    /// Closes HandOnFormatter over DateRangeWithId; nothing else is declared.
    /// </summary>
    public sealed class DateRangeWithIdFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.DateRangeWithId>
    {
    }

    /// <summary>
    /// For DivisionLiteMessage; all logic sits in the inherited base.
    /// </summary>
    public sealed class DivisionLiteMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.DivisionLiteMessage>
    {
    }

    /// <summary>
    /// DropItem formatter, sealed, adding no members to HandOnFormatter.
    /// </summary>
    public sealed class DropItemFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.DropItem>
    {
    }

    /// <summary>
    /// Equipment passes through the base formatter exactly as the others do.
    /// </summary>
    public sealed class EquipmentFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Equipment>
    {
    }

    /// <summary>
    /// For ExternalLinks; the class body is deliberately left without members.
    /// </summary>
    public sealed class ExternalLinksFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ExternalLinks>
    {
    }

    /// <summary>
    /// FestivalClientSettings is the only thing this formatter fixes.
    /// </summary>
    public sealed class FestivalClientSettingsFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.FestivalClientSettings>
    {
    }

    /// <summary>
    /// Same empty shape, closed over FestivalParamsMessage.
    /// </summary>
    public sealed class FestivalParamsMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.FestivalParamsMessage>
    {
    }

    /// <summary>
    /// FullPlayer formatter; behaviour comes entirely from HandOnFormatter&lt;FullPlayer&gt;.
    /// </summary>
    public sealed class FullPlayerFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.FullPlayer>
    {
    }

    /// <summary>
    /// For FullTypeMessage, with no overrides of the base.
    /// </summary>
    public sealed class FullTypeMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.FullTypeMessage>
    {
    }

    /// <summary>
    /// GarageMessage is handled by the inherited formatter unchanged.
    /// </summary>
    public sealed class GarageMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.GarageMessage>
    {
    }

    /// <summary>
    /// Closes the generic base over GarageReward; nothing more.
    /// </summary>
    public sealed class GarageRewardFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.GarageReward>
    {
    }

    /// <summary>
    /// For HangarPresetsConfig; sealed and memberless like its siblings.
    /// </summary>
    public sealed class HangarPresetsConfigFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.HangarPresetsConfig>
    {
    }

    /// <summary>
    /// IdWithInt formatter; every operation is inherited.
    /// </summary>
    public sealed class IdWithIntFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.IdWithInt>
    {
    }

    /// <summary>
    /// IdWithLong goes through the same base path with no overrides.
    /// </summary>
    public sealed class IdWithLongFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.IdWithLong>
    {
    }

    /// <summary>
    /// For IdWithType; only the type argument differs from its siblings.
    /// </summary>
    public sealed class IdWithTypeFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.IdWithType>
    {
    }

    /// <summary>
    /// Identity formatter, sealed, adding nothing to the base.
    /// </summary>
    public sealed class IdentityFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Identity>
    {
    }

    /// <summary>
    /// For LotteryLabelMessage; behaviour lives in HandOnFormatter.
    /// </summary>
    public sealed class LotteryLabelMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.LotteryLabelMessage>
    {
    }

    /// <summary>
    /// ModeParams and ModeParamsMessage below each get their own closed formatter.
    /// </summary>
    public sealed class ModeParamsFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ModeParams>
    {
    }

    /// <summary>
    /// For ModeParamsMessage; a separate type from ModeParams, so a separate class.
    /// </summary>
    public sealed class ModeParamsMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ModeParamsMessage>
    {
    }

    /// <summary>
    /// ModulesAvailabilityConfig is handled by the inherited base unchanged.
    /// </summary>
    public sealed class ModulesAvailabilityConfigFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ModulesAvailabilityConfig>
    {
    }

    /// <summary>
    /// NotificationMessage formatter; empty body, all logic inherited.
    /// </summary>
    public sealed class NotificationMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.NotificationMessage>
    {
    }

    /// <summary>
    /// For PlayerModuleMessage, with no members of its own.
    /// </summary>
    public sealed class PlayerModuleMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.PlayerModuleMessage>
    {
    }

    /// <summary>
    /// PriceInfoMessage passes through HandOnFormatter with nothing overridden.
    /// </summary>
    public sealed class PriceInfoMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.PriceInfoMessage>
    {
    }

    /// <summary>
    /// For ProductListMessage; only the type argument is specific here.
    /// </summary>
    public sealed class ProductListMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ProductListMessage>
    {
    }

    /// <summary>
    /// ProductLiteMessage formatter, sealed and memberless.
    /// </summary>
    public sealed class ProductLiteMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ProductLiteMessage>
    {
    }

    /// <summary>
    /// For ProposalMessage; all behaviour comes from the generic base.
    /// </summary>
    public sealed class ProposalMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ProposalMessage>
    {
    }

    /// <summary>
    /// ProposalRewardMessage gets its own closed formatter, like ProposalMessage above.
    /// </summary>
    public sealed class ProposalRewardMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ProposalRewardMessage>
    {
    }

    /// <summary>
    /// For RareItemsDropMessage; nothing declared beyond the base.
    /// </summary>
    public sealed class RareItemsDropMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.RareItemsDropMessage>
    {
    }

    /// <summary>
    /// ScratchCardsConfigMessage is handled by the inherited formatter unchanged.
    /// </summary>
    public sealed class ScratchCardsConfigMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ScratchCardsConfigMessage>
    {
    }

    /// <summary>
    /// ShardInfo and ShardsInfoMessage below are distinct types, each with its own class.
    /// </summary>
    public sealed class ShardInfoFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ShardInfo>
    {
    }

    /// <summary>
    /// For ShardsInfoMessage; empty body, inherited behaviour.
    /// </summary>
    public sealed class ShardsInfoMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.ShardsInfoMessage>
    {
    }

    /// <summary>
    /// SkinTypeMessage formatter, sealed, adding no members.
    /// </summary>
    public sealed class SkinTypeMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.SkinTypeMessage>
    {
    }

    /// <summary>
    /// For SuggestionMessage; only the type argument is specific.
    /// </summary>
    public sealed class SuggestionMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.SuggestionMessage>
    {
    }

    /// <summary>
    /// SystemFullTypeMessage gets its own formatter, separate from FullTypeMessage.
    /// </summary>
    public sealed class SystemFullTypeMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.SystemFullTypeMessage>
    {
    }

    /// <summary>
    /// For TimeMessage; all logic lives in HandOnFormatter.
    /// </summary>
    public sealed class TimeMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.TimeMessage>
    {
    }

    /// <summary>
    /// UpgradableBean is handled by the base class with no overrides.
    /// </summary>
    public sealed class UpgradableBeanFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.UpgradableBean>
    {
    }

    /// <summary>
    /// For UpgradeType; sealed and memberless like the rest.
    /// </summary>
    public sealed class UpgradeTypeFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.UpgradeType>
    {
    }

    /// <summary>
    /// Last in this namespace: VideoAdStateMessage, closed over the same base.
    /// </summary>
    public sealed class VideoAdStateMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.VideoAdStateMessage>
    {
    }
}

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha
{
    /// <summary>
    /// The formatter namespace repeats the message's Gacha namespace after the
    /// GeneratedSerializers.Formatters prefix.
    /// </summary>
    public sealed class AllRareDropMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Gacha.AllRareDropMessage>
    {
    }

    /// <summary>
    /// For GarageBadgeMessage; empty body, inherited behaviour.
    /// </summary>
    public sealed class GarageBadgeMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Gacha.GarageBadgeMessage>
    {
    }

    /// <summary>
    /// HappeningViewSettings is handled by the base formatter unchanged.
    /// </summary>
    public sealed class HappeningViewSettingsFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Gacha.HappeningViewSettings>
    {
    }

    /// <summary>
    /// For MonopolyContainerSettings; only the type argument is specific.
    /// </summary>
    public sealed class MonopolyContainerSettingsFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Gacha.MonopolyContainerSettings>
    {
    }
}

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item
{
    /// <summary>
    /// Offer.Item types below follow the same pattern, namespace mirrored from the messages.
    /// </summary>
    public sealed class OfferItemBuffsMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemBuffsMessage>
    {
    }

    /// <summary>
    /// For OfferItemCurrencyMessage; nothing declared beyond the base.
    /// </summary>
    public sealed class OfferItemCurrencyMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemCurrencyMessage>
    {
    }

    /// <summary>
    /// OfferItemEquipMessage formatter, sealed and memberless.
    /// </summary>
    public sealed class OfferItemEquipMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemEquipMessage>
    {
    }

    /// <summary>
    /// For OfferItemMechMessage itself; its nested Equip type gets the next class.
    /// </summary>
    public sealed class OfferItemMechMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage>
    {
    }

    /// <summary>
    /// OfferItemMechMessage.Equip is nested, so the class name joins outer and inner type with an
    /// underscore.
    /// </summary>
    public sealed class OfferItemMechMessage_EquipFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage.Equip>
    {
    }

    /// <summary>
    /// For OfferItemMessage; all behaviour comes from HandOnFormatter.
    /// </summary>
    public sealed class OfferItemMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemMessage>
    {
    }

    /// <summary>
    /// OfferItemPremiumMessage is handled by the inherited formatter unchanged.
    /// </summary>
    public sealed class OfferItemPremiumMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemPremiumMessage>
    {
    }

    /// <summary>
    /// For OfferItemShardsMessage; empty body like its siblings.
    /// </summary>
    public sealed class OfferItemShardsMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemShardsMessage>
    {
    }
}

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Price
{
    /// <summary>
    /// Sole formatter in the Offer.Price namespace, for OfferPriceMessage.
    /// </summary>
    public sealed class OfferPriceMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offer.Price.OfferPriceMessage>
    {
    }
}

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offerwall
{
    /// <summary>
    /// Sole formatter in the Offerwall namespace, for OfferWallResponseMessage.
    /// </summary>
    public sealed class OfferWallResponseMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Offerwall.OfferWallResponseMessage>
    {
    }
}

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Popup
{
    /// <summary>
    /// For PopupArt; the Popup namespace mirrors the message namespace.
    /// </summary>
    public sealed class PopupArtFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Popup.PopupArt>
    {
    }

    /// <summary>
    /// PopupMessage formatter, sealed, adding nothing to the base.
    /// </summary>
    public sealed class PopupMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Popup.PopupMessage>
    {
    }

    /// <summary>
    /// For PopupStyle; only the type argument is specific.
    /// </summary>
    public sealed class PopupStyleFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.Popup.PopupStyle>
    {
    }
}

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance
{
    /// <summary>
    /// The lowercase balance segment matches the message namespace exactly, as each name here must.
    /// </summary>
    public sealed class BalanceDataFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.balance.BalanceData>
    {
    }

    /// <summary>
    /// For BalanceMessage; empty body, inherited behaviour.
    /// </summary>
    public sealed class BalanceMessageFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.balance.BalanceMessage>
    {
    }

    /// <summary>
    /// ModuleBalance is handled by the base formatter with no overrides.
    /// </summary>
    public sealed class ModuleBalanceFormatter : global::GeneratedSerializers.Formatters.HandOnFormatter<global::BattleMechs.Client.Message.balance.ModuleBalance>
    {
    }
}

#pragma warning restore 612, 618
