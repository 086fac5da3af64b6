/*
 * Serializes HUDMessageParamString as a three-entry MessagePack map under the keys Value, Name and
 * Editable, and decodes it again. Both strings go through the resolver's string formatter, and the
 * flag is written as a MessagePack boolean. Decoding matches each key by its bytes against the
 * table built in the constructor. It accepts entries in any order, skips unknown keys, and assigns
 * to a new object once the map is fully read.
 */
using MessagePack;
using System;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config
{
    public sealed class HUDMessageParamStringFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Config.HUDMessageParamString>
    {
        /// <summary>
        /// Maps key bytes to 0, 1 or 2, matching the encoded-key positions and the switch cases
        /// below.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Key names already in MessagePack string form, copied as-is by Serialize.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public HUDMessageParamStringFormatter()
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

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Config.HUDMessageParamString value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null object becomes one nil byte.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // Three pairs follow, and the one-byte fixmap header records that count.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // A null Value is written as nil by the string formatter and reads back as null.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Value, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Editable);
            // Returns the bytes written for this object.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Config.HUDMessageParamString Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // One nil byte decodes to null.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Strings stay null and Editable stays false when their keys are absent.
            global::System.String __Value__ = default(global::System.String);
            global::System.String __Name__ = default(global::System.String);
            global::System.Boolean __Editable__ = default(global::System.Boolean);

            // readSize carries the key size in the body and the value size to the increment; each
            // branch must set it.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Values under unrecognised keys are skipped whole.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __Value__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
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

            // Total bytes consumed by the map.
            readSize = offset - startOffset;

            // Properties are set only after all entries are read, so a repeated key keeps its last
            // value.
            var __result__ = new global::BattleMechs.Client.Message.Config.HUDMessageParamString();
            __result__.Value = __Value__;
            __result__.Name = __Name__;
            __result__.Editable = __Editable__;

            return __result__;
        }
    }
}
