/*
 * Converts an OfferMessage to and from a MessagePack map keyed by sixteen field names. The fields
 * mix strings, 32- and 64-bit integers, a nullable long, a nested price and lists, and the
 * resolver supplies formatters for the non-primitive ones. Field index i links four places: entry
 * i of the key lookup, entry i of the pre-encoded keys, the i-th pair Serialize writes and case i
 * of Deserialize's switch. Adding or removing a field therefore means changing all four, plus the
 * map count and the final assignments. Serialize writes every field in index order, while
 * Deserialize reads keys in any order, skips unknown ones and leaves absent fields at their C#
 * defaults.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Internal;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Offer;
using BattleMechs.Client.Message.Offer.Item;
using BattleMechs.Client.Message.Offer.Price;
using System.Collections.Generic;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer
{
    public sealed class OfferMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Offer.OfferMessage>
    {
        /// <summary>
        /// Lookup from key bytes to the index used by the switch in Deserialize; keys compare byte
        /// for byte, so "id" would not match "Id".
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded keys in the same order as the lookup, so each key's string header and text
        /// go out with one raw copy.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public OfferMessageFormatter()
        {
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "Id", 0 },
                { "Price", 1 },
                { "Type", 2 },
                { "StyleType", 3 },
                { "Start", 4 },
                { "End", 5 },
                { "Duration", 6 },
                { "RequiredLevel", 7 },
                { "DisabledLevel", 8 },
                { "Template", 9 },
                { "Items", 10 },
                { "ContentItems", 11 },
                { "FirstReadTime", 12 },
                { "BuyCount", 13 },
                { "MaxBuyCount", 14 },
                { "Discount", 15 }
            };
            this.____stringByteKeys = new byte[][]{
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Id"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Price"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Type"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("StyleType"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Start"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("End"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Duration"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("RequiredLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("DisabledLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Template"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Items"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ContentItems"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("FirstReadTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BuyCount"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("MaxBuyCount"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Discount")              };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Offer.OfferMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Sixteen entries is one more than the one-byte fixmap form can hold (at most 15). The
            // general writer therefore picks the 3-byte map16 header here, which is why this file
            // does not use WriteFixedMapHeaderUnsafe like the smaller formatters. The count must
            // still equal the pairs written below.
            offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 16);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Reference-typed fields go through the resolver's formatter, which writes nil for
            // null, so the key is written even when the value is missing.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // The resolver must know the price message type; GetFormatterWithVerify throws when no
            // formatter is registered rather than returning null.
            offset += formatterResolver.GetFormatterWithVerify<OfferPriceMessage>().Serialize(ref bytes, offset, value.Price, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Type, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.StyleType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // Start and End go out as 64-bit integers and come back through ReadInt64 in cases 4
            // and 5.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.Start);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.End);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            // Duration, both levels and the three counters below use the 32-bit writer, matched by
            // ReadInt32 in Deserialize.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Duration);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.RequiredLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.DisabledLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Serialize(ref bytes, offset, value.Template, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<OfferItemMessage>>().Serialize(ref bytes, offset, value.Items, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<ContentItemInfo>>().Serialize(ref bytes, offset, value.ContentItems, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            // The nullable long goes through its formatter so that an empty value is written as
            // nil instead of a number.
            offset += formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref bytes, offset, value.FirstReadTime, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.BuyCount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.MaxBuyCount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Discount);
            // Returns the byte count written, map header included.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Offer.OfferMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil in place of the map yields a null message, not one with default fields.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil occupies exactly one byte.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the number of pairs the input claims; it may be more or fewer than
            // sixteen, since unknown keys are skipped and missing ones are defaulted.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // These defaults stand for any key the input omits: null for strings, the price and
            // the lists, 0 for integers, and no value for FirstReadTime.
            var __Id__ = default(string);
            var __Price__ = default(OfferPriceMessage);
            var __Type__ = default(string);
            var __StyleType__ = default(string);
            var __Start__ = default(long);
            var __End__ = default(long);
            var __Duration__ = default(int);
            var __RequiredLevel__ = default(int);
            var __DisabledLevel__ = default(int);
            var __Template__ = default(global::System.Collections.Generic.List<int>);
            var __Items__ = default(global::System.Collections.Generic.List<OfferItemMessage>);
            var __ContentItems__ = default(global::System.Collections.Generic.List<ContentItemInfo>);
            var __FirstReadTime__ = default(long?);
            var __BuyCount__ = default(int);
            var __MaxBuyCount__ = default(int);
            var __Discount__ = default(int);

            // readSize is reused: after each value it holds that value's size, and the loop step
            // adds it to move to the next key.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // ReadStringSegment returns a view of the key bytes inside bytes, so the lookup
                // works on them directly.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyMapping;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out keyMapping))
                {
                    // An unrecognised key's value is measured and stepped over, so newer senders
                    // can add fields without breaking this reader.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (keyMapping)
                {
                    case 0:
                        // When a key repeats, the last occurrence wins because each case simply
                        // reassigns its local.
                        __Id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __Price__ = formatterResolver.GetFormatterWithVerify<OfferPriceMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __Type__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __StyleType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        // Start is read back into a long, matching the WriteInt64 call in
                        // Serialize.
                        __Start__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 5:
                        __End__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 6:
                        // The 32-bit reads cover Duration, both levels and the counters in cases
                        // 13 to 15.
                        __Duration__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        __RequiredLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        __DisabledLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 9:
                        __Template__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        __Items__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<OfferItemMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 11:
                        __ContentItems__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<ContentItemInfo>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 12:
                        // A nil here gives FirstReadTime no value, which stays distinct from a
                        // time of 0.
                        __FirstReadTime__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 13:
                        __BuyCount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 14:
                        __MaxBuyCount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 15:
                        __Discount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed, from the map header through the last value.
            readSize = offset - startOffset;

            // The message is created with its parameterless constructor and then every field is
            // assigned, so any value a constructor or initializer sets is overwritten, with the
            // default if the key was absent.
            var ____result = new global::BattleMechs.Client.Message.Offer.OfferMessage();
            ____result.Id = __Id__;
            ____result.Price = __Price__;
            ____result.Type = __Type__;
            ____result.StyleType = __StyleType__;
            ____result.Start = __Start__;
            ____result.End = __End__;
            ____result.Duration = __Duration__;
            ____result.RequiredLevel = __RequiredLevel__;
            ____result.DisabledLevel = __DisabledLevel__;
            ____result.Template = __Template__;
            ____result.Items = __Items__;
            ____result.ContentItems = __ContentItems__;
            ____result.FirstReadTime = __FirstReadTime__;
            ____result.BuyCount = __BuyCount__;
            ____result.MaxBuyCount = __MaxBuyCount__;
            ____result.Discount = __Discount__;
            return ____result;
        }
    }


}
