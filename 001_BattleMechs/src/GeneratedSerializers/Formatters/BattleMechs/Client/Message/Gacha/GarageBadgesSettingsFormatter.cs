/*
 * Converts GarageBadgesSettings to and from a MessagePack map with a single entry,
 * GarageBadgeMessages, which holds a list of GarageBadgeMessage. Serialize writes a one-entry
 * header, the pre-encoded key, and the list through the resolver. Deserialize walks however many
 * entries the input map declares, keeps the list when its key appears and skips everything else.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using BattleMechs.Client.Message.Gacha;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha
{
    public sealed class GarageBadgesSettingsFormatter : IMessagePackFormatter<GarageBadgesSettings>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public GarageBadgesSettingsFormatter()
        {
            // Index 0 ties this lookup entry to the first slot of ____stringByteKeys and to case 0
            // in Deserialize.
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "GarageBadgeMessages", 0 },
            };

            // The key is stored already encoded. Its 19 ASCII characters fit the short string
            // form, giving 20 bytes in total.
            ____stringByteKeys = new byte[][]{
                MessagePack.MessagePackBinary.GetEncodedStringBytes("GarageBadgeMessages"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, GarageBadgesSettings value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // One entry fits the single-byte map header, which can hold counts up to 15.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 1);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The list formatter writes nil when GarageBadgeMessages is null, so a null list
            // round-trips as null.
            offset += formatterResolver.GetFormatterWithVerify<List<GarageBadgeMessage>>().Serialize(ref bytes, offset, value.GarageBadgeMessages, formatterResolver);
            return offset - startOffset;
        }

        public GarageBadgesSettings Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil occupies one byte, so readSize is 1 and null is returned.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // An empty map runs the loop zero times and yields an object whose list is null, not
            // an empty list.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            List<GarageBadgeMessage> __GarageBadgeMessages__ = default(List<GarageBadgeMessage>);

            for (int i = 0; i < length; i++)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // An unknown key has its value skipped with ReadNextBlock, so the offset stays
                    // aligned on the next key.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            __GarageBadgeMessages__ = formatterResolver.GetFormatterWithVerify<List<GarageBadgeMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Both branches leave readSize equal to the size of the value handled, so this
                // advance moves to the next key.
                offset += readSize;
            }

            // Includes the header and key bytes, so an enclosing formatter can skip the entire map
            // using this size.
            readSize = offset - startOffset;
            var ____result = new GarageBadgesSettings();
            ____result.GarageBadgeMessages = __GarageBadgeMessages__;
            return ____result;
        }
    }
}
