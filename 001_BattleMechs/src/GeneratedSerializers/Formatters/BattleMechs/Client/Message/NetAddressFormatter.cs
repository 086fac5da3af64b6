/*
 * Converts NetAddress objects to and from a two-entry MessagePack map holding the string "host"
 * and the int "port", and writes a single nil for a null object. Serialize writes the host through
 * the resolver's string formatter and the port directly. Deserialize reads the pairs in any order,
 * skips unknown names, and builds a new object from what it found. The constructor's two tables
 * and the switch use one shared index per field: 0 for host, 1 for port.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class NetAddressFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.NetAddress>
    {

        /// <summary>
        /// Maps each encoded field name to the case label that reads it in Deserialize.
        /// </summary>
        private readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds the names pre-encoded as MessagePack strings. Each takes five bytes: a one-byte
        /// fixstr header plus four characters.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;

        public NetAddressFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "host", 0 },
                { "port", 1 },
            };

            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("host"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("port"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.NetAddress value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // The fixmap header is one byte and allows at most 15 entries. The count 2 matches the
            // two pairs written below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);

            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // The host string goes through the resolver's string formatter, which throws from
            // GetFormatterWithVerify if none is registered.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.host, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // The port uses the shortest integer form. A port of 7777 needs the uint16 form and
            // takes three bytes; a port of 80 takes one byte.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.port);

            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.NetAddress Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil is one byte, so readSize is 1 and the method returns null.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            string ____result_host = default(string);
            int ____result_port = default(int);
            
            // Each pass reads one name/value pair. Every branch sets readSize to the length of the
            // value it consumed, and the increment then moves offset to the next name.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Skips the whole value that follows an unknown name, so extra fields in the
                    // input are ignored.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        ____result_host = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        ____result_port = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports every byte consumed from the map header on. A missing host stays null and a
            // missing port stays 0.
            readSize = offset - startOffset;
            return new global::BattleMechs.Client.Message.NetAddress() { host = ____result_host, port = ____result_port };
        }
    }
}
