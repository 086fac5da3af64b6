/*
 * Converts HUD configuration messages and their parameter entries to and from MessagePack maps
 * keyed by property-name strings. Each formatter builds two parallel tables in its constructor: a
 * lookup from key bytes to a field index, used when reading, and pre-encoded key strings, written
 * verbatim when writing. Index i in both tables must match case i in the Deserialize switch.
 * Serialize writes a fixed-size map header and then each key/value pair in index order, returning
 * the byte count. Deserialize accepts the pairs in any order, skips keys it does not know, and
 * builds the object only after the whole map is consumed.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config {
    public sealed class HUDMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Config.HUDMessage>
    {
        /// <summary>
        /// Maps the UTF-8 bytes of a key read from the input to its field index, so keys are
        /// matched without allocating a string.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Key names already encoded as MessagePack strings, so writing a key is a plain byte copy.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public HUDMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "BooleanConfig", 0 },
                { "StringConfig", 1 }
            };

            // "BooleanConfig" is 13 UTF-8 bytes, so its entry is a one-byte fixstr header plus 13
            // bytes, 14 in all; "StringConfig" comes to 13.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("BooleanConfig"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("StringConfig")
            };
        }

        /// <summary>
        /// Returns the number of bytes written from offset; bytes is passed by ref because the
        /// library's write helpers may replace it with a larger array when the buffer is too small.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Config.HUDMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message becomes the single nil byte, which Deserialize reads back as null.
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // The fixmap header stores the pair count in one byte (0x82 here) and can only express
            // up to 15 pairs; this 2 must equal the number of key/value pairs written below, or a
            // reader will misalign on the next value.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Each value follows its key directly; GetFormatterWithVerify raises an error if the
            // resolver has no formatter for the collection type.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean>>().Serialize(ref bytes, offset, value.BooleanConfig, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Config.HUDMessageParamString>>().Serialize(ref bytes, offset, value.StringConfig, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one HUD message at offset and reports in readSize how many bytes it consumed, so
        /// the caller can step past it.
        /// </summary>
        public global::BattleMechs.Client.Message.Config.HUDMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil is a single byte, so exactly one byte is consumed.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the pair count the sender wrote, not the two fields known here, so extra
            // or missing keys are tolerated.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // A field whose key never appears stays null in the result.
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean> boolean_config = null;
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Config.HUDMessageParamString> string_config = null;

            for (int i = 0; i < length; i++)
            {
                // The key is read as a slice of the input rather than a new string, ready for the
                // byte lookup below.
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // For an unknown key the whole value is skipped, however deeply nested, so the
                    // loop lands on the next key.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            boolean_config = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            string_config = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Config.HUDMessageParamString>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Every branch leaves the value's size in readSize, so this single step advances
                // past the value whichever branch ran.
                offset += readSize;
            }

            // Total consumed is the header plus all pairs, measured from the start of the map.
            readSize = offset - startOffset;

            // Properties are set only after the loop; a key that appears twice keeps the last
            // value read.
            var ____result = new global::BattleMechs.Client.Message.Config.HUDMessage();
            ____result.BooleanConfig = boolean_config;
            ____result.StringConfig = string_config;
            return ____result;
        }
    }

    /// <summary>
    /// Formats one HUD parameter as a two-pair map of its name string and editable flag.
    /// </summary>
    public sealed class HUDMessageParamFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Config.HUDMessageParam>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public HUDMessageParamFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Name", 0 },
                { "Editable", 1 }
            };

            // "Name" encodes as 5 bytes and "Editable" as 9, each with a one-byte fixstr header.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Name"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Editable")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Config.HUDMessageParam value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Strings go through the resolver's string formatter rather than a direct write.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // The flag is written directly as a one-byte true or false marker, without the
            // resolver.
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Editable);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Config.HUDMessageParam Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            string name = null;
            // Editable stays false when its key is absent.
            bool editable = default(bool);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            editable = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Advances past the value just read or skipped.
                offset += readSize;
            }

            // Reports total bytes consumed from the nil check's offset.
            readSize = offset - startOffset;

            // A repeated key keeps the last value, since assignment happens only here.
            var ____result = new global::BattleMechs.Client.Message.Config.HUDMessageParam();
            ____result.Name = name;
            ____result.Editable = editable;
            return ____result;
        }
    }

}

#pragma warning disable 168
#pragma warning restore 168
