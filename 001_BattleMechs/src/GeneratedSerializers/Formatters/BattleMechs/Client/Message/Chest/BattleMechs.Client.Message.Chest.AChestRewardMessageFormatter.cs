/*
 * Converts AChestRewardMessage objects to and from MessagePack maps keyed by property name, using
 * six string keys. The constructor builds two lookups in one shared index order. One is a
 * byte-level dictionary that turns an incoming key into a field number. The other holds the
 * pre-encoded key bytes that Serialize copies verbatim. Serialize writes a six-entry map in fixed
 * order: strings and the Contents collection go to formatters from the resolver, and the two
 * integers are written directly. Deserialize accepts the keys in any order, fills locals, and only
 * then builds the message through its parameterless constructor and setters.
 */
using MessagePack;
using System;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest
{
    public sealed class AChestRewardMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Chest.AChestRewardMessage>
    {
        /// <summary>
        /// Maps the raw UTF-8 bytes of a key read from the wire to its field number 0 to 5, so
        /// Deserialize can match keys without creating strings; the numbers must agree with the
        /// switch cases in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Key names already encoded as MessagePack strings (header byte plus UTF-8 bytes), indexed
        /// like the key mapping; Serialize copies entry n right before the value for field n.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public AChestRewardMessageFormatter()
        {
            // Each number here is the index of the same name in the encoded-key array below and
            // the case label that reads it; changing one without the other two breaks
            // round-tripping.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "LeagueType", 0 },
                { "LeagueDivision", 1 },
                { "Contents", 2 },
                { "ShardsDelta", 3 },
                { "Status", 4 },
                { "ShardsLabelUI", 5 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("LeagueType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("LeagueDivision"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Contents"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardsDelta"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Status"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardsLabelUI"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Chest.AChestRewardMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message is written as the single MessagePack nil byte, which Deserialize
            // recognises and turns back into null.
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // The fixed-map header is one byte and holds counts up to 15; the count 6 must match
            // the number of key-value pairs written below, or a reader would take the wrong number
            // of entries.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 6);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // Strings go through the resolver's string formatter, which writes nil for a null
            // string.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.LeagueType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.LeagueDivision);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // Contents is delegated to whatever formatter the resolver supplies for this
            // collection type; each helper returns the bytes it wrote and may grow the buffer
            // through the ref parameter, so offset advances by that count.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Serialize(ref bytes, offset, value.Contents, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ShardsDelta);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Status, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ShardsLabelUI, formatterResolver);
            // Returns the number of bytes this message occupied, measured from the starting
            // offset.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Chest.AChestRewardMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil occupies exactly one byte, so readSize is 1 and the caller advances past it.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The entry count comes from the data, not from the six known fields, so maps with
            // fewer or extra entries are accepted.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Locals start at their defaults, so a key absent from the data leaves null for the
            // strings and the collection and 0 for the integers.
            global::System.String __LeagueType__ = default(global::System.String);
            global::System.Int32 __LeagueDivision__ = default(global::System.Int32);
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo> __Contents__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>);
            global::System.Int32 __ShardsDelta__ = default(global::System.Int32);
            global::System.String __Status__ = default(global::System.String);
            global::System.String __ShardsLabelUI__ = default(global::System.String);

            // Within each pass readSize is first the key length, which the body adds at once, and
            // then the value length, which the loop increment adds; every branch below must
            // therefore set readSize to the size of the value it consumed.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // An unknown key has its value skipped whole with ReadNextBlock, so data written
                // with extra fields still reads.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // If a key appears twice, the later value overwrites the earlier one.
                        __LeagueType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __LeagueDivision__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __Contents__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __ShardsDelta__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __Status__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        __ShardsLabelUI__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports the total bytes consumed, from the map header through the last value.
            readSize = offset - startOffset;

            // The message is built only after the whole map is read, then filled through its
            // setters.
            var __result__ = new global::BattleMechs.Client.Message.Chest.AChestRewardMessage();
            __result__.LeagueType = __LeagueType__;
            __result__.LeagueDivision = __LeagueDivision__;
            __result__.Contents = __Contents__;
            __result__.ShardsDelta = __ShardsDelta__;
            __result__.Status = __Status__;
            __result__.ShardsLabelUI = __ShardsLabelUI__;

            return __result__;
        }
    }
}
