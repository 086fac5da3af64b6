/*
 * Converts IntToServer objects to and from a MessagePack map keyed by the field names "key" and
 * "value", and writes a single nil for a null object. Serialize always emits the same two pairs:
 * the int directly, then the NetAddress through whatever formatter the resolver supplies.
 * Deserialize accepts the pairs in any order, skips names it does not know, and builds a new
 * object from what it found. The two tables built in the constructor use the same field indexes as
 * the write order in Serialize and the case labels in Deserialize.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class IntToServerFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.IntToServer>
    {

        /// <summary>
        /// Maps each known field name, compared as encoded bytes, to the index that the switch in
        /// Deserialize branches on: 0 is "key" and 1 is "value".
        /// </summary>
        private readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds the names already encoded as MessagePack strings, so Serialize only copies bytes.
        /// "key" takes 4 bytes: a one-byte fixstr header plus three characters.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;

        public IntToServerFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "key", 0 },
                { "value", 1 },
            };

            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("key"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("value"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.IntToServer value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // The fixmap header is one byte and can hold at most 15 entries. The count 2 must
            // equal the number of name/value pairs written below, or a reader will lose its place.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);

            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // WriteInt32 uses the shortest integer form, so a key of 5 takes one byte. Adding
            // header, names and key gives 1 + 4 + 1 + 6 = 12 bytes before the NetAddress.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.key);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.NetAddress>().Serialize(ref bytes, offset, value.value, formatterResolver);

            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.IntToServer Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil is one byte, and callers advance their own offset by readSize.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            int ____result_key = default(int);
            global::BattleMechs.Client.Message.NetAddress ____result_value = default(global::BattleMechs.Client.Message.NetAddress);
            
            // Each pass handles one name/value pair. Every branch leaves readSize set to the byte
            // length of the value it consumed, so the increment moves offset onto the next name.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Unknown names are tolerated: ReadNextBlock measures the whole following
                    // value, including nested content, so the loop skips it.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        ____result_key = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        ____result_value = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.NetAddress>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports every byte consumed from the map header onward. Fields missing from the
            // input keep 0 and null, and a name that appears twice keeps its last value.
            readSize = offset - startOffset;
            return new global::BattleMechs.Client.Message.IntToServer() { key = ____result_key, value = ____result_value };
        }
    }
}
