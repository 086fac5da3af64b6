/*
 * Converts a PlayerWalletState to and from a five-entry MessagePack map of integer fields: Exp,
 * Hard, ResearchPoints and InfluencePoints as 32-bit values and Soft as a 64-bit value. Every
 * field is a primitive written and read directly, so formatterResolver is accepted to satisfy the
 * formatter interface but never used here. The key lookup, the pre-encoded keys, the writing order
 * and the switch cases share indexes 0 to 4. Deserialize tolerates any key order and unknown keys,
 * and any field it does not find stays 0.
 */
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Internal;
using BattleMechs.Client.Message.Player;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Player
{
    public sealed class PlayerWalletStateFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.Player.PlayerWalletState>
    {
        /// <summary>
        /// Lookup from the raw bytes of a read key to its case number; matching is exact, byte for
        /// byte.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Keys pre-encoded as MessagePack strings, header included: "Exp" becomes 4 bytes, a
        /// fixstr header for length 3 plus the three characters.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public PlayerWalletStateFormatter()
        {
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "Exp", 0 },
                { "Hard", 1 },
                { "Soft", 2 },
                { "ResearchPoints", 3 },
                { "InfluencePoints", 4 }
            };
            this.____stringByteKeys = new byte[][]{
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Exp"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Hard"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Soft"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ResearchPoints"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("InfluencePoints")              };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Player.PlayerWalletState value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Five entries fit the one-byte fixmap form (0x80 | 5 = 0x85), which holds at most 15;
            // the five pairs below must match this count.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Exp);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Hard);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // Soft is the only 64-bit field and must be read back with ReadInt64 in case 2.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.Soft);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ResearchPoints);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.InfluencePoints);
            // Returns bytes written; the buffer may have been enlarged along the way, hence ref.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Player.PlayerWalletState Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil in place of the map returns a null wallet rather than one with zero balances.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil is one byte long.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the number of pairs the input claims, not necessarily five.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // These zeros are what a missing key produces, so a wallet sent as an empty map comes
            // back with every balance at 0, the same as real zero balances.
            var __Exp__ = default(int);
            var __Hard__ = default(int);
            var __Soft__ = default(long);
            var __ResearchPoints__ = default(int);
            var __InfluencePoints__ = default(int);

            // readSize always holds the size of the last value handled, and the loop step adds it
            // to move past it.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyMapping;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out keyMapping))
                {
                    // Unknown keys have their whole value measured and skipped, so extra fields do
                    // not stop the read.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (keyMapping)
                {
                    case 0:
                        // When a key repeats, each case reassigns its local, so the last
                        // occurrence wins.
                        __Exp__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __Hard__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        // The 64-bit read mirrors WriteInt64 in Serialize.
                        __Soft__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 3:
                        __ResearchPoints__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __InfluencePoints__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total size of the map consumed, from its header through the last value.
            readSize = offset - startOffset;

            // The wallet is filled only after the whole map is read, and every field is assigned,
            // so constructor values are replaced by the read values or by 0.
            var ____result = new global::BattleMechs.Client.Message.Player.PlayerWalletState();
            ____result.Exp = __Exp__;
            ____result.Hard = __Hard__;
            ____result.Soft = __Soft__;
            ____result.ResearchPoints = __ResearchPoints__;
            ____result.InfluencePoints = __InfluencePoints__;
            return ____result;
        }
    }
}
