/*
 * Converts an OfferListMessage to and from a MessagePack map with the string keys "offers" and
 * "popups", passing each list to the formatter the resolver supplies for that list type. The
 * constructor builds two index-aligned tables once. One is a byte-keyed lookup for reading; the
 * other holds pre-encoded key strings for writing. Index 0 and 1 must therefore mean the same
 * field in both tables, in Serialize's writing order and in Deserialize's switch. Serialize always
 * writes both keys in that order, while Deserialize accepts them in any order, steps over keys it
 * does not know and leaves a missing list null.
 */
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Internal;
using BattleMechs.Client.Message.Offer;
using BattleMechs.Client.Message.Popup;
using System.Collections.Generic;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer
{
    public sealed class OfferListMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Offer.OfferListMessage>
    {
        /// <summary>
        /// Maps the raw UTF-8 bytes of a key read from the input to its field index, so Deserialize
        /// can pick a case without building a string; a key matches only byte for byte.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Each entry is a complete MessagePack string, header included: "offers" becomes 7 bytes,
        /// a fixstr header for length 6 followed by the six characters, so WriteRaw emits a key in
        /// one copy.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public OfferListMessageFormatter()
        {
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "offers", 0 },
                { "popups", 1 }
            };
            this.____stringByteKeys = new byte[][]{
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("offers"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("popups")              };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Offer.OfferListMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Two entries fit the one-byte fixmap form (0x80 | 2 = 0x82); this count must equal
            // the key/value pairs written below, or a reader will misread everything after them.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // A null list is written as nil by the list formatter, so the key is present either
            // way.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Offer.OfferMessage>>().Serialize(ref bytes, offset, value.offers, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<PopupMessage>>().Serialize(ref bytes, offset, value.popups, formatterResolver);
            // Returns the number of bytes written; the array may be replaced by a larger one while
            // writing, which is why bytes is passed by ref.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Offer.OfferListMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil is a single byte, so that is all this call consumes.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var __offers__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Offer.OfferMessage>);
            var __popups__ = default(global::System.Collections.Generic.List<PopupMessage>);

            // After each key, readSize holds the size of the value just decoded or skipped, and
            // the loop step adds it to reach the next key.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyMapping;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out keyMapping))
                {
                    // ReadNextBlock measures the whole value under an unknown key, however deeply
                    // nested, so it can be stepped over instead of failing.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (keyMapping)
                {
                    case 0:
                        // If the same key appears twice, the later value replaces the earlier one.
                        __offers__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Offer.OfferMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __popups__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<PopupMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports everything consumed, from the map header through the last value, so a caller
            // can continue after this message.
            readSize = offset - startOffset;

            // Any list the input omitted keeps its default of null, replacing whatever the
            // constructor may have set.
            var ____result = new global::BattleMechs.Client.Message.Offer.OfferListMessage();
            ____result.offers = __offers__;
            ____result.popups = __popups__;
            return ____result;
        }
    }


}
