/*
 * Converts StringToString objects to and from a two-entry MessagePack map whose "key" and "value"
 * entries are both strings, and writes nil for a null object. Both strings are written and read
 * through the resolver's string formatter. Deserialize accepts the two pairs in either order and
 * ignores names it does not know. The constructor's lookup table and byte table share indexes with
 * the switch: 0 for key and 1 for value.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class StringToStringFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.StringToString>
    {

        /// <summary>
        /// Maps the encoded names "key" and "value" to indexes 0 and 1, the case labels used in
        /// Deserialize.
        /// </summary>
        private readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds the names pre-encoded as MessagePack strings, so Serialize copies them without
        /// encoding. "key" takes 4 bytes and "value" takes 6.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;

        public StringToStringFormatter()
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

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.StringToString value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null object is written as one nil byte, and no map follows.
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // The one-byte fixmap header allows at most 15 entries. The count 2 must match the two
            // pairs below, or the reader would misread what follows.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);

            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Both strings use the formatter the resolver returns for string.
            // GetFormatterWithVerify throws if the resolver has none.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.key, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.value, formatterResolver);

            // Returns the bytes written, from the map header through the last value.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.StringToString Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil takes one byte, so readSize is 1 and null is returned.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            string ____result_key = default(string);
            string ____result_value = default(string);

            // Each pass reads one name/value pair. Every branch sets readSize to the length of the
            // value it read, and the increment adds it to offset to reach the next name.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // ReadNextBlock returns the length of the value after an unknown name, so the
                    // loop steps over it, including any nested content.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // If "key" appears twice, the second read overwrites the first.
                        ____result_key = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        ____result_value = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports the total bytes consumed. A string whose name was absent stays null on the
            // new object.
            readSize = offset - startOffset;
            return new global::BattleMechs.Client.Message.StringToString() { key = ____result_key, value = ____result_value };
        }
    }
}
