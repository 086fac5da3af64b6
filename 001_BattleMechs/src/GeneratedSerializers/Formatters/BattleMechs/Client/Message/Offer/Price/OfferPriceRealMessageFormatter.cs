/*
 * Converts an OfferPriceRealMessage to and from a three-entry MessagePack map. Two strings sit
 * under "realSKU" and "fakeSKU", and a nested OfferPriceVirtualMessage sits under "VirtualPrice",
 * handled by whatever formatter the resolver returns for that type. Indexes 0 to 2 must line up
 * across the key lookup, the pre-encoded keys, the writing order and the switch cases. Reading
 * accepts keys in any order and skips unknown ones, and missing entries end up null.
 */
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Internal;
using BattleMechs.Client.Message.Offer.Price;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Price
{
    public sealed class OfferPriceRealMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Offer.Price.OfferPriceRealMessage>
    {
        /// <summary>
        /// Byte-keyed lookup from a read key to its switch case; matching is exact, byte for byte.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Complete MessagePack strings for the three keys, in the same order as the lookup,
        /// written with one raw copy each.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public OfferPriceRealMessageFormatter()
        {
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "realSKU", 0 },
                { "fakeSKU", 1 },
                { "VirtualPrice", 2 }
            };
            this.____stringByteKeys = new byte[][]{
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("realSKU"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("fakeSKU"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("VirtualPrice")              };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Offer.Price.OfferPriceRealMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Three entries fit the one-byte fixmap header (0x83); the count must stay equal to
            // the three pairs written below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.realSKU, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.fakeSKU, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // The nested price is written recursively through the resolver, so its layout comes
            // from that type's formatter, and a null nested price becomes nil.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage>().Serialize(ref bytes, offset, value.VirtualPrice, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Offer.Price.OfferPriceRealMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil in place of the map returns null and consumes one byte.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var __realSKU__ = default(string);
            var __fakeSKU__ = default(string);
            var __VirtualPrice__ = default(global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage);

            // The loop step adds the size of the value just handled, whether it was decoded or
            // skipped.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyMapping;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out keyMapping))
                {
                    // Unknown keys are stepped over by measuring their whole value.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (keyMapping)
                {
                    case 0:
                        __realSKU__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __fakeSKU__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        // The nested formatter reports how many bytes the entire inner map took,
                        // so the loop resumes right after it.
                        __VirtualPrice__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports the full size of this map, header included.
            readSize = offset - startOffset;

            // All three fields are assigned after reading, so an absent key leaves null even if
            // the constructor set something else.
            var ____result = new global::BattleMechs.Client.Message.Offer.Price.OfferPriceRealMessage();
            ____result.realSKU = __realSKU__;
            ____result.fakeSKU = __fakeSKU__;
            ____result.VirtualPrice = __VirtualPrice__;
            return ____result;
        }
    }


}
