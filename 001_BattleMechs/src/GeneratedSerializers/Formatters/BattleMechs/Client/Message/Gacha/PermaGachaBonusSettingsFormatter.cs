/*
 * Converts PermaGachaBonusSettings, three 32-bit integers named ProgressCurrent, ProgressLimit and
 * GoldChests, to and from a MessagePack map keyed by those names. Serialize writes each value
 * directly with WriteInt32 after its pre-encoded key, with no nested formatter lookups.
 * Deserialize reads keys in any order, skips unknown ones and assigns the three values to a new
 * instance after the loop.
 */
using MessagePack;
using MessagePack.Formatters;
using BattleMechs.Client.Message.Gacha;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha
{
    public sealed class PermaGachaBonusSettingsFormatter : IMessagePackFormatter<PermaGachaBonusSettings>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public PermaGachaBonusSettingsFormatter()
        {
            // These indices must match the positions in ____stringByteKeys and the case numbers in
            // Deserialize.
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ProgressCurrent", 0 },
                { "ProgressLimit", 1 },
                { "GoldChests", 2 },
            };

            // Keys are pre-encoded so writing them is a plain byte copy. "ProgressCurrent" has 15
            // characters and takes 16 bytes.
            ____stringByteKeys = new byte[][]{
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ProgressCurrent"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ProgressLimit"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("GoldChests"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, PermaGachaBonusSettings value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null object is written as a one-byte nil, which Deserialize turns back into null.
            if (value == null) return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Three entries fit the one-byte map header. The count must match the three pairs that
            // follow.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // WriteInt32 chooses the smallest integer form: a ProgressCurrent of 3 takes one byte,
            // and 1000 takes three.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ProgressCurrent);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ProgressLimit);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.GoldChests);
            return offset - startOffset;
        }

        public PermaGachaBonusSettings Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil is a single byte, hence readSize of 1.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Missing keys leave their counters at 0. For example, a map without ProgressLimit
            // yields a ProgressLimit of 0.
            int __ProgressCurrent__ = default(int);
            int __ProgressLimit__ = default(int);
            int __GoldChests__ = default(int);

            for (int i = 0; i < length; i++)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unknown keys have their whole value skipped by ReadNextBlock, whatever its type,
                // so later keys are still read.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // ReadInt32 accepts whichever integer width the writer used, so the
                            // one-byte form stored for 3 reads back as 3.
                            __ProgressCurrent__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 1:
                            __ProgressLimit__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 2:
                            __GoldChests__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Every branch sets readSize to the size of the value it handled, so the offset
                // lands on the next key. A repeated key keeps its last value.
                offset += readSize;
            }

            // Measured from startOffset, so the total includes the map header and keys as well as
            // the values.
            readSize = offset - startOffset;
            var ____result = new PermaGachaBonusSettings();
            ____result.ProgressCurrent = __ProgressCurrent__;
            ____result.ProgressLimit = __ProgressLimit__;
            ____result.GoldChests = __GoldChests__;
            return ____result;
        }
    }
}
