/*
 * Converts a GameModeParams object to and from a MessagePack map keyed by property name, holding a
 * string Mode and a boolean AvailableForSquadsInDefault. Serialize writes both entries in a fixed
 * order from pre-encoded key bytes. Deserialize accepts the keys in any order and looks each one
 * up in the shared key table to choose which value reader to call. Both methods share only the two
 * static read-only tables, so one instance can serve any number of calls.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.GameMode
{
    using global::System;
    using global::MessagePack;

    public sealed class GameModeParamsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.GameMode.GameModeParams>
    {
        /// <summary>
        /// Maps the UTF-8 bytes of each key to the case number in Deserialize's switch, and each
        /// number must equal that key's index in ____stringByteKeys.
        /// </summary>
        private static readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
        {
            { "Mode", 0 },
            { "AvailableForSquadsInDefault", 1 },
        };

        /// <summary>
        /// Holds each key already encoded as a complete MessagePack string, so Serialize copies the
        /// bytes instead of encoding the name on every call.
        /// </summary>
        private static readonly byte[][] ____stringByteKeys = new []
        {
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Mode"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("AvailableForSquadsInDefault"),
        };

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.GameMode.GameModeParams value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // The count must equal the number of pairs written below. The short map header holds
            // at most 15 entries, and 2 gives the single byte 0x82.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Mode, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.AvailableForSquadsInDefault);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.GameMode.GameModeParams Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // A nil marker takes exactly one byte, so a null object round-trips as this one
                // byte.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            string __Mode__ = default(string);
            bool __AvailableForSquadsInDefault__ = default(bool);

            // Each branch sets readSize to the bytes of the value it consumed, and the loop step
            // adds that to offset. A key missing from the input leaves its default (null Mode,
            // false flag), and a repeated key overwrites the earlier value.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __Mode__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __AvailableForSquadsInDefault__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            
            // Reports the whole map's size, from header to last value, so a caller such as a list
            // formatter can move to the next element.
            readSize = offset - startOffset;
            
            var ____result = new global::BattleMechs.Client.Message.GameMode.GameModeParams();
            ____result.Mode = __Mode__;
            ____result.AvailableForSquadsInDefault = __AvailableForSquadsInDefault__;
            return ____result;
        }
    }
}
