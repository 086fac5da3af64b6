/*
 * Reads and writes RegularChestInfoLite as a six-entry MessagePack map whose keys are the property
 * names. Serialize emits the pairs in a fixed order: a string via the resolver, two 64-bit and two
 * 32-bit integers written directly, and a VideoAdStateMessage handed to the resolver's formatter
 * for that type. Deserialize accepts the pairs in any order, matches each key's bytes against a
 * table built in the constructor, and sets properties on a new instance once every entry has been
 * read. The key table, the encoded-key array and the switch cases share one numbering from 0 to 5.
 */
using MessagePack;
using System;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest
{
    public sealed class RegularChestInfoLiteFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Chest.RegularChestInfoLite>
    {
        /// <summary>
        /// Byte-level lookup from an encoded key name to its field number; it works on the raw key
        /// bytes, so no string is created per key.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Precomputed MessagePack string encodings of the six key names; position n holds the key
        /// written before field n.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public RegularChestInfoLiteFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ChestType", 0 },
                { "ServerDeltaTime", 1 },
                { "Capacity", 2 },
                { "CurrentCount", 3 },
                { "OpenDuration", 4 },
                { "VideoAdStateMessage", 5 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ChestType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ServerDeltaTime"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Capacity"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("CurrentCount"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("OpenDuration"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("VideoAdStateMessage"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Chest.RegularChestInfoLite value, MessagePack.IFormatterResolver formatterResolver)
        {
            // Null becomes a lone nil byte, and the returned 1 counts that byte.
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // Six pairs follow; the fixmap form stores the count inside the header byte itself, so
            // this number must stay equal to the pairs written.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 6);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ChestType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // WriteInt64 uses the shortest MessagePack integer form that holds the value, so a
            // small ServerDeltaTime such as 30 takes one byte while a large one takes up to nine.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.ServerDeltaTime);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Capacity);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.CurrentCount);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.OpenDuration);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // The nested message is written by the resolver's formatter for VideoAdStateMessage,
            // which decides its encoding and how null is handled.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>().Serialize(ref bytes, offset, value.VideoAdStateMessage, formatterResolver);
            // The result is the byte count written for this object.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Chest.RegularChestInfoLite Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker means the object was null when written; one byte is consumed.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the entry count stored in the header, and it drives the loop regardless of
            // how many fields this type knows.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Defaults stand in for any missing entry: null ChestType and VideoAdStateMessage,
            // zero for the numbers.
            global::System.String __ChestType__ = default(global::System.String);
            global::System.Int64 __ServerDeltaTime__ = default(global::System.Int64);
            global::System.Int32 __Capacity__ = default(global::System.Int32);
            global::System.Int32 __CurrentCount__ = default(global::System.Int32);
            global::System.Int64 __OpenDuration__ = default(global::System.Int64);
            global::BattleMechs.Client.Message.VideoAdStateMessage __VideoAdStateMessage__ = default(global::BattleMechs.Client.Message.VideoAdStateMessage);

            // The body adds the key's size and the loop increment adds the value's size; each path
            // sets readSize to the value it read or skipped.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Unrecognised keys are tolerated by skipping their value as one element.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __ChestType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        // ReadInt64 accepts any integer encoding that fits, such as the one-byte
                        // form written for small values.
                        __ServerDeltaTime__ = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        __Capacity__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __CurrentCount__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __OpenDuration__ = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 5:
                        __VideoAdStateMessage__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize becomes the whole span from header to last value, which callers use to
            // continue past this object.
            readSize = offset - startOffset;

            // Construction waits until the loop ends, and a repeated key leaves its last value.
            var __result__ = new global::BattleMechs.Client.Message.Chest.RegularChestInfoLite();
            __result__.ChestType = __ChestType__;
            __result__.ServerDeltaTime = __ServerDeltaTime__;
            __result__.Capacity = __Capacity__;
            __result__.CurrentCount = __CurrentCount__;
            __result__.OpenDuration = __OpenDuration__;
            __result__.VideoAdStateMessage = __VideoAdStateMessage__;

            return __result__;
        }
    }
}
