/*
 * Converts a MechItemMessage to and from a MessagePack map of seven entries keyed by field name.
 * Serialize writes a one-byte map header, then each field's pre-encoded key followed by its value
 * in a fixed order, handing strings and nested objects to formatters fetched from the resolver.
 * Deserialize accepts the keys in any order, matches them through the byte-keyed dictionary built
 * in the constructor, and fills locals that start at default values before building the message in
 * one object initializer. A field's index must agree across the key mapping, the encoded key
 * array, the write order and the switch cases.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class MechItemMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.MechItemMessage>
    {
        /// <summary>
        /// Maps each key's UTF-8 bytes to its index 0 to 6, so Deserialize can choose a switch case
        /// without allocating a string for each key.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Each key is stored already encoded as a MessagePack string, header included, so
        /// Serialize copies it out with WriteRaw; slot i must hold the key for index i in the
        /// mapping.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public MechItemMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary{{"MechSlot", 0}, {"typeId", 1}, {"level", 2}, {"rank", 3}, {"id", 4}, {"analyticBundle", 5}, {"completedQuests", 6}};
            this.____stringByteKeys = new byte[][]{MessagePack.MessagePackBinary.GetEncodedStringBytes("MechSlot"), MessagePack.MessagePackBinary.GetEncodedStringBytes("typeId"), MessagePack.MessagePackBinary.GetEncodedStringBytes("level"), MessagePack.MessagePackBinary.GetEncodedStringBytes("rank"), MessagePack.MessagePackBinary.GetEncodedStringBytes("id"), MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle"), MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")};
        }

        /// <summary>
        /// Returns the number of bytes written from offset; bytes is passed by ref because the
        /// write helpers may swap in a larger array.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.MechItemMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null message becomes a single nil byte, which Deserialize detects with IsNil.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // The fixmap form packs a count of up to 15 into one byte, and 7 fits; the count must
            // change together with any added or removed field, or a reader would misalign.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 7);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.MechSlot);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // GetFormatterWithVerify throws when the resolver has no formatter for the requested
            // type.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.typeId, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.level);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rank);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);
            // The difference from startOffset is the byte count the caller adds to its own offset.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one map starting at offset and reports through readSize how many bytes it
        /// consumed, so a caller can step past this message.
        /// </summary>
        public global::BattleMechs.Client.Message.MechItemMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil takes exactly one byte, matching what Serialize writes for a null message.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The entry count comes from the header in the data, not from the seven fields known
            // here, so a map that omits or adds keys still parses.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // Any field whose key never appears keeps these defaults: zero for the integers and
            // null for the rest.
            int ____mechSlot = 0;
            string ____typeId = null;
            int ____level = 0;
            int ____rank = 0;
            string ____id = null;
            global::BattleMechs.Client.Message.AnalyticBundle ____analyticBundle = null;
            global::BattleMechs.Client.Message.Collection<string> ____completedQuests = null;
            
            // The loop increment adds readSize after every entry, so each path below must leave
            // readSize set to the size of the value it just read or skipped.
            for (int i = 0; i < length; offset += readSize, i++)
            {
                // The key comes back as a byte segment over the input and is compared without
                // being decoded to a string.
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // ReadNextBlock measures the whole value of an unrecognised key; continue
                    // still runs the loop increment, which moves offset past it.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // If a key appears twice in the data, the later value overwrites the earlier one.
                switch (key)
                {
                    case 0:
                        ____mechSlot = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        ____typeId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        ____level = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        ____rank = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        ____id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        ____analyticBundle = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 6:
                        ____completedQuests = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        // Skips the value in the same way as an unknown key, keeping offset in
                        // step with the data.
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed: the map header plus every key and value, skipped ones
            // included.
            readSize = offset - startOffset;
            // The message is created only once the whole map has been read, with every field taken
            // from its local whether or not its key was seen.
            return new global::BattleMechs.Client.Message.MechItemMessage
            {
                MechSlot = ____mechSlot,
                typeId = ____typeId,
                level = ____level,
                rank = ____rank,
                id = ____id,
                analyticBundle = ____analyticBundle,
                completedQuests = ____completedQuests
            };
        }
    }
}
