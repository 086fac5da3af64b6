/*
 * Converts an OfferPriceVirtualMessage to and from a three-entry MessagePack map holding a
 * currency string, a 64-bit count and an optional previous count. Keys are written in the fixed
 * order currency, count, countOld, and can be read back in any order. The lookup, the pre-encoded
 * keys, the writing order and the switch cases must keep the same indexes. Unknown keys are
 * skipped, and missing ones fall back to null, 0 or an empty long?.
 */
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Internal;
using BattleMechs.Client.Message.Offer.Price;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Price
{
    public sealed class OfferPriceVirtualMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage>
    {
        /// <summary>
        /// Lookup from key bytes to switch case; keys must match exactly, byte for byte.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded string keys, header included, kept in lookup order.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public OfferPriceVirtualMessageFormatter()
        {
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "currency", 0 },
                { "count", 1 },
                { "countOld", 2 }
            };
            this.____stringByteKeys = new byte[][]{
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("currency"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("count"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("countOld")              };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Three entries fit the one-byte fixmap header (0x83), and the three pairs below must
            // match that count.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.currency, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // count is written directly as a 64-bit integer, so it is always a number and never
            // nil.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.count);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // countOld goes through the nullable formatter, which writes nil when it has no value.
            offset += formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref bytes, offset, value.countOld, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil instead of a map gives a null message and uses one byte.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var __currency__ = default(string);
            var __count__ = default(long);
            var __countOld__ = default(long?);

            // Each pass adds the size of the value just read or skipped to reach the next key.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyMapping;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out keyMapping))
                {
                    // An unknown key's value is measured with ReadNextBlock and stepped over.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (keyMapping)
                {
                    case 0:
                        __currency__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __count__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        // Nil gives countOld no value; an absent key leads to the same result,
                        // since the default of long? is empty.
                        __countOld__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports total bytes consumed, map header included.
            readSize = offset - startOffset;

            // Every field is assigned after reading, so absent keys overwrite any constructor
            // value with null, 0 or an empty long?.
            var ____result = new global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage();
            ____result.currency = __currency__;
            ____result.count = __count__;
            ____result.countOld = __countOld__;
            return ____result;
        }
    }


}
