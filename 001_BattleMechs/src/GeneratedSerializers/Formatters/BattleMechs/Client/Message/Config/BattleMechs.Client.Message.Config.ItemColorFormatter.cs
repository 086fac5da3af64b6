/*
 * Converts ItemColor to and from a MessagePack map with the four single-letter keys R, G, B and A,
 * each holding a 32-bit integer. Serialize writes all four pairs in that order and encodes the
 * integers directly. Deserialize reads pairs in any order through the key lookup built in the
 * constructor. It skips unknown keys and sets the four properties on a new instance afterwards.
 */
using MessagePack;
using System;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config
{
    public sealed class ItemColorFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Config.ItemColor>
    {
        /// <summary>
        /// Byte lookup from key to 0 through 3; these numbers match the array positions and the
        /// switch cases.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Each one-letter key is encoded as two bytes: a string header and the letter.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public ItemColorFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "R", 0 },
                { "G", 1 },
                { "B", 2 },
                { "A", 3 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("R"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("G"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("B"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("A"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Config.ItemColor value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null colour is one nil byte.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // Worked size: R 255, G 0, B 0, A 255 takes 1 header byte, four keys of 2 bytes, 2
            // bytes for each 255 and 1 byte for each 0, so 15 bytes.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // WriteInt32 picks the smallest MessagePack integer form, so values from 0 to 127 take
            // one byte.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.R);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.G);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.B);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.A);
            // Returns the bytes written from the starting offset.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Config.ItemColor Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil consumes one byte and gives null.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The loop runs once per entry counted in the header.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Any channel missing from the data stays 0.
            global::System.Int32 __R__ = default(global::System.Int32);
            global::System.Int32 __G__ = default(global::System.Int32);
            global::System.Int32 __B__ = default(global::System.Int32);
            global::System.Int32 __A__ = default(global::System.Int32);

            // The body adds the key size and the loop increment adds the value size; each branch
            // sets readSize.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // An unknown key's value is skipped as a single element.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // ReadInt32 accepts any integer encoding that fits, including the compact
                        // forms Serialize writes.
                        __R__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __G__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __B__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __A__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed, header included.
            readSize = offset - startOffset;

            // The colour is built after the loop, so a duplicate key keeps its last value.
            var __result__ = new global::BattleMechs.Client.Message.Config.ItemColor();
            __result__.R = __R__;
            __result__.G = __G__;
            __result__.B = __B__;
            __result__.A = __A__;

            return __result__;
        }
    }
}
