/*
 * Serializes HUDMessageParamBoolean as a three-entry MessagePack map with keys Value, Name and
 * Editable, and reads it back. The two flags are written and read directly as MessagePack
 * booleans, and Name goes through the resolver's string formatter. Deserialize matches keys via
 * the byte lookup built in the constructor, skips unknown keys, and fills a new instance after the
 * loop.
 */
using MessagePack;
using System;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config
{
    public sealed class HUDMessageParamBooleanFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean>
    {
        /// <summary>
        /// Maps key bytes to a field number; the numbers 0 to 2 line up with the encoded-key array
        /// and the switch cases.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded key names, copied straight into the output before each value.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public HUDMessageParamBooleanFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Value", 0 },
                { "Name", 1 },
                { "Editable", 2 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Value"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Name"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Editable"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // Null is written as one nil byte.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // Example: Value true, Name "hp", Editable false gives 1 header byte, then 6 and 1 for
            // Value, 5 and 3 for Name, and 9 and 1 for Editable, 26 bytes in all.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // A MessagePack boolean is a single byte.
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Value);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Editable);
            // Returns the bytes written from the starting offset.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil consumes one byte and yields null.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Missing keys leave both flags false and Name null.
            global::System.Boolean __Value__ = default(global::System.Boolean);
            global::System.String __Name__ = default(global::System.String);
            global::System.Boolean __Editable__ = default(global::System.Boolean);

            // The body adds the key size and the loop increment adds the value size, so every
            // branch must set readSize.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // An unknown key's value is skipped as one element.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __Value__ = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 1:
                        __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __Editable__ = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed, from the header through the last value.
            readSize = offset - startOffset;

            // The object is built after the loop, so when a key repeats the last occurrence wins.
            var __result__ = new global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean();
            __result__.Value = __Value__;
            __result__.Name = __Name__;
            __result__.Editable = __Editable__;

            return __result__;
        }
    }
}
