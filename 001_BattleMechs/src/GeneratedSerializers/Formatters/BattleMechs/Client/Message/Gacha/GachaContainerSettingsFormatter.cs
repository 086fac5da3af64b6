/*
 * Converts GachaContainerSettings to and from a MessagePack map of 22 name-keyed entries: strings,
 * two 64-bit and two 32-bit integers, two booleans, lists and nested message types. The
 * constructor builds a key-to-index table for reading and a parallel array of pre-encoded key
 * strings for writing, both ordered 0 to 21. Serialize always emits all 22 pairs in that fixed
 * order; it writes primitives directly and delegates every other member to the resolver's
 * formatter. Deserialize accepts keys in any order, skips names it does not know, keeps each value
 * in a local and assigns them all to a new instance at the end.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using BattleMechs.Client.Message.Gacha.Reward;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha
{
    public sealed class GachaContainerSettingsFormatter : IMessagePackFormatter<GachaContainerSettings>
    {
        /// <summary>
        /// The index given to each key here is also its case number in Deserialize's switch and its
        /// position in ____stringByteKeys. All three must stay in step whenever a key is added,
        /// removed or renamed.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public GachaContainerSettingsFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Id", 0 },
                { "Items", 1 },
                { "PreviewItems", 2 },
                { "Rewards", 3 },
                { "GachaViewType", 4 },
                { "FromTime", 5 },
                { "ToTime", 6 },
                { "Name", 7 },
                { "Description", 8 },
                { "Order", 9 },
                { "IsNew", 10 },
                { "ChestType", 11 },
                { "OpenPrice", 12 },
                { "ResetPrice", 13 },
                { "ExcludeCount", 14 },
                { "ExcludedItems", 15 },
                { "LotteryStyleId", 16 },
                { "VideoAd", 17 },
                { "ShowInCarousel", 18 },
                { "Label", 19 },
                { "Monopoly", 20 },
                { "TrackId", 21 },
            };

            // Holds each key already in MessagePack string form, so Serialize only copies bytes.
            // "ExcludedItems" has 13 ASCII characters and so takes 14 bytes: one header byte plus
            // the text.
            ____stringByteKeys = new byte[][]{
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Id"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Items"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("PreviewItems"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Rewards"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("GachaViewType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("FromTime"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ToTime"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Name"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Description"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Order"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("IsNew"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ChestType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("OpenPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ResetPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ExcludeCount"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ExcludedItems"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("LotteryStyleId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("VideoAd"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShowInCarousel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Label"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Monopoly"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("TrackId"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, GachaContainerSettings value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null object is written as nil rather than as an empty map, and Deserialize turns
            // nil back into null.
            if (value == null) return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // With 22 entries the single-byte map header, which is limited to 15, cannot be used.
            // WriteMapHeader therefore picks a wider form, three bytes for this count. The count
            // must equal the number of pairs written below, so adding or removing a member means
            // changing it.
            offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 22);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // Reference-typed members, strings included, go through the resolver, so each
            // formatter handles its own null. GetFormatterWithVerify throws if the resolver has no
            // formatter for the requested type.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // Lists go through the resolver's List<T> formatter, which writes them as MessagePack
            // arrays, or nil when the list is null.
            offset += formatterResolver.GetFormatterWithVerify<List<global::BattleMechs.Client.Message.RewardItemMessage>>().Serialize(ref bytes, offset, value.Items, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<List<ContentItemInfo>>().Serialize(ref bytes, offset, value.PreviewItems, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<GachaRewardMessage>>().Serialize(ref bytes, offset, value.Rewards, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.GachaViewType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // Value-typed members are written straight through MessagePackBinary without a
            // resolver lookup. Since they cannot be null, each of these pairs always carries a
            // real value.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.FromTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.ToTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Description, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Order);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[10]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.IsNew);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[11]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ChestType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[12]);
            // OpenPrice and ResetPrice share the IdWithLong formatter but are written
            // independently, so one can be nil while the other holds a value.
            offset += formatterResolver.GetFormatterWithVerify<IdWithLong>().Serialize(ref bytes, offset, value.OpenPrice, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[13]);
            offset += formatterResolver.GetFormatterWithVerify<IdWithLong>().Serialize(ref bytes, offset, value.ResetPrice, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[14]);
            // WriteInt32 picks the shortest integer encoding: an ExcludeCount of 5 takes one byte,
            // and 70000 takes five.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ExcludeCount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[15]);
            offset += formatterResolver.GetFormatterWithVerify<List<string>>().Serialize(ref bytes, offset, value.ExcludedItems, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[16]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.LotteryStyleId, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[17]);
            offset += formatterResolver.GetFormatterWithVerify<VideoAdStateMessage>().Serialize(ref bytes, offset, value.VideoAd, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[18]);
            // A boolean always takes exactly one byte, whether true or false.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ShowInCarousel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[19]);
            // Label and Monopoly are nested message types. Their formatters write their own
            // structures inside this map, and the returned byte counts advance offset like any
            // other value.
            offset += formatterResolver.GetFormatterWithVerify<LotteryLabelMessage>().Serialize(ref bytes, offset, value.Label, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[20]);
            offset += formatterResolver.GetFormatterWithVerify<MonopolyContainerSettings>().Serialize(ref bytes, offset, value.Monopoly, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[21]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.TrackId, formatterResolver);
            // Returns the bytes written rather than the final offset, so a formatter that embeds
            // this map inside a larger one adds the result to its own offset.
            return offset - startOffset;
        }

        public GachaContainerSettings Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Reports one byte consumed for nil, so an enclosing formatter advances past it
            // correctly.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // length is the entry count stored in the input, not necessarily 22. A map with fewer
            // entries leaves the rest at default, and extra unknown entries are skipped.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Every local starts at the default of its type. A key missing from the input
            // therefore yields null for strings and lists, zero for the integers and false for the
            // booleans.
            string __Id__ = default(string);
            List<global::BattleMechs.Client.Message.RewardItemMessage> __Items__ = default(List<global::BattleMechs.Client.Message.RewardItemMessage>);
            List<ContentItemInfo> __PreviewItems__ = default(List<ContentItemInfo>);
            Collection<GachaRewardMessage> __Rewards__ = default(Collection<GachaRewardMessage>);
            string __GachaViewType__ = default(string);
            long __FromTime__ = default(long);
            long __ToTime__ = default(long);
            string __Name__ = default(string);
            string __Description__ = default(string);
            int __Order__ = default(int);
            bool __IsNew__ = default(bool);
            string __ChestType__ = default(string);
            IdWithLong __OpenPrice__ = default(IdWithLong);
            IdWithLong __ResetPrice__ = default(IdWithLong);
            int __ExcludeCount__ = default(int);
            List<string> __ExcludedItems__ = default(List<string>);
            string __LotteryStyleId__ = default(string);
            VideoAdStateMessage __VideoAd__ = default(VideoAdStateMessage);
            bool __ShowInCarousel__ = default(bool);
            LotteryLabelMessage __Label__ = default(LotteryLabelMessage);
            MonopolyContainerSettings __Monopoly__ = default(MonopolyContainerSettings);
            string __TrackId__ = default(string);

            for (int i = 0; i < length; i++)
            {
                // The key is read as a segment of the input buffer, which the automata lookup
                // matches byte by byte.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // For a key not in the table, ReadNextBlock skips the value whole and returns its
                // encoded size, so the offset still advances correctly to the next key.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // Strings are decoded by the resolver's string formatter, which is
                            // also how a nil written by Serialize for a null member comes back as
                            // null.
                            __Id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            __Items__ = formatterResolver.GetFormatterWithVerify<List<global::BattleMechs.Client.Message.RewardItemMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            __PreviewItems__ = formatterResolver.GetFormatterWithVerify<List<ContentItemInfo>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 3:
                            __Rewards__ = formatterResolver.GetFormatterWithVerify<Collection<GachaRewardMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 4:
                            __GachaViewType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 5:
                            // Both time fields use ReadInt64, which accepts any MessagePack
                            // integer width. A small value that WriteInt64 stored in a compact
                            // form therefore reads back unchanged.
                            __FromTime__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                            break;
                        case 6:
                            __ToTime__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                            break;
                        case 7:
                            __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 8:
                            __Description__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 9:
                            // Order is read as a 32-bit integer, matching the WriteInt32 in
                            // Serialize; ExcludeCount in case 14 follows the same pairing.
                            __Order__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 10:
                            __IsNew__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        case 11:
                            __ChestType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 12:
                            // OpenPrice and ResetPrice are decoded separately, so a nil in one
                            // does not affect the other.
                            __OpenPrice__ = formatterResolver.GetFormatterWithVerify<IdWithLong>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 13:
                            __ResetPrice__ = formatterResolver.GetFormatterWithVerify<IdWithLong>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 14:
                            __ExcludeCount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 15:
                            __ExcludedItems__ = formatterResolver.GetFormatterWithVerify<List<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 16:
                            __LotteryStyleId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 17:
                            __VideoAd__ = formatterResolver.GetFormatterWithVerify<VideoAdStateMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 18:
                            __ShowInCarousel__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        case 19:
                            __Label__ = formatterResolver.GetFormatterWithVerify<LotteryLabelMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 20:
                            // Nested maps are consumed by their own formatter, which reports their
                            // full size through readSize, including everything inside them.
                            __Monopoly__ = formatterResolver.GetFormatterWithVerify<MonopolyContainerSettings>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 21:
                            __TrackId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Each case sets readSize to the bytes its value occupied, so this one advance
                // serves known and skipped keys alike. A key that appears twice ends up with the
                // later value.
                offset += readSize;
            }

            // The total is measured from startOffset, so it covers the map header and every key as
            // well as the values.
            readSize = offset - startOffset;
            // The instance is created only after the whole map has been read, using the
            // parameterless constructor and property setters. If a read throws partway through, no
            // object is returned.
            var ____result = new GachaContainerSettings();
            ____result.Id = __Id__;
            ____result.Items = __Items__;
            ____result.PreviewItems = __PreviewItems__;
            ____result.Rewards = __Rewards__;
            ____result.GachaViewType = __GachaViewType__;
            ____result.FromTime = __FromTime__;
            ____result.ToTime = __ToTime__;
            ____result.Name = __Name__;
            ____result.Description = __Description__;
            ____result.Order = __Order__;
            ____result.IsNew = __IsNew__;
            ____result.ChestType = __ChestType__;
            ____result.OpenPrice = __OpenPrice__;
            ____result.ResetPrice = __ResetPrice__;
            ____result.ExcludeCount = __ExcludeCount__;
            ____result.ExcludedItems = __ExcludedItems__;
            ____result.LotteryStyleId = __LotteryStyleId__;
            ____result.VideoAd = __VideoAd__;
            ____result.ShowInCarousel = __ShowInCarousel__;
            ____result.Label = __Label__;
            ____result.Monopoly = __Monopoly__;
            ____result.TrackId = __TrackId__;
            return ____result;
        }
    }
}
