/*
 * Converts festival info messages to and from a four-pair MessagePack map keyed by the names Id,
 * StyleId, Links and Timer. The constructor pairs a key-byte lookup for reading with pre-encoded
 * key strings for writing, both indexed 0 to 3 in the order Serialize writes them. Serialize emits
 * the pairs in that order and returns the bytes written. Deserialize reads pairs in any order,
 * skips unknown keys, and assigns the collected values to a new message once the map ends. The
 * date-range and link values go through formatters taken from the caller's resolver.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Festival {
    public sealed class FestivalInfoMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Festival.FestivalInfoMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Entry i is the key of the pair handled as case i when reading; "StyleId" encodes as a
        /// one-byte header plus 7 bytes.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public FestivalInfoMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Id", 0 },
                { "StyleId", 1 },
                { "Links", 2 },
                { "Timer", 3 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Id"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("StyleId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Links"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Timer")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Festival.FestivalInfoMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Four pairs fit the one-byte fixmap header (0x84); adding a field means raising this
            // count as well as extending both key tables and the switch.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Nested objects are written by the resolver's formatter for their type, and the bytes
            // it reports are added to offset.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.DateRangeWithId>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.StyleId, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ExternalLinks>().Serialize(ref bytes, offset, value.Links, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // Timer is a plain bool, written directly as a one-byte marker.
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Timer);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Festival.FestivalInfoMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The sender's pair count drives the loop, so a map with keys missing or added still
            // parses.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            global::BattleMechs.Client.Message.DateRangeWithId id = null;
            string style_id = null;
            global::BattleMechs.Client.Message.ExternalLinks links = null;
            // Absent keys leave the reference fields null and Timer false.
            bool timer = default(bool);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // An unrecognised key has its value skipped whole, keeping the loop aligned on
                    // key boundaries.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            id = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.DateRangeWithId>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            style_id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            links = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ExternalLinks>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 3:
                            timer = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Each branch set readSize to the value's length, so this moves to the next key.
                offset += readSize;
            }

            // readSize now covers the header and every pair of this map.
            readSize = offset - startOffset;

            // Values are assigned after the loop, so the last occurrence of a duplicate key wins.
            var ____result = new global::BattleMechs.Client.Message.Festival.FestivalInfoMessage();
            ____result.Id = id;
            ____result.StyleId = style_id;
            ____result.Links = links;
            ____result.Timer = timer;
            return ____result;
        }
    }

}

#pragma warning disable 168
#pragma warning restore 168
