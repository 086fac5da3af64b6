/*
 * Converts WorkshopStatusMessage objects to and from a two-entry MessagePack map, with keys
 * matched and written as pre-encoded UTF-8 strings. ReadyToCollect is written as an int and
 * NextProductionReadyTime as a long, both straight through MessagePackBinary, so the resolver is
 * never consulted for them. Deserialize reads the pairs in any order, skips unknown keys, and
 * builds the result after the loop.
 */
using MessagePack;
using MessagePack.Formatters;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop
{
    public sealed class WorkshopStatusMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopStatusMessage>
    {
        /// <summary>
        /// Maps the two key names to 0 and 1, which are the case labels below and the positions in
        /// ____stringByteKeys.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public WorkshopStatusMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ReadyToCollect", 0 }
                , { "NextProductionReadyTime", 1 }
            };
            
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ReadyToCollect")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("NextProductionReadyTime")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopStatusMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;

            // The header count 2 must equal the number of pairs that follow.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ReadyToCollect);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // WriteInt64 uses the shortest integer form the value allows, so a small value takes
            // far fewer than 9 bytes.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.NextProductionReadyTime);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Workshop.WorkshopStatusMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil means null, consuming one byte.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            int ____result__ReadyToCollect = default(int);
            long ____result__NextProductionReadyTime = default(long);
            
            // The loop advances by the key's size in the body and by the value's size through
            // readSize in the increment.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int _;
                // Matching is on exact bytes, so a key differing only in letter case is treated as
                // unknown and its value is skipped.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out _))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                switch (_)
                {
                    case 0 :
                        ____result__ReadyToCollect = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 1 :
                        ____result__NextProductionReadyTime = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        continue;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }
            
            // Total consumed from the header to the last value.
            readSize = offset - startOffset;
            // Absent keys leave 0 on both members of the new object.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopStatusMessage();
            ____result.ReadyToCollect = ____result__ReadyToCollect;
            ____result.NextProductionReadyTime = ____result__NextProductionReadyTime;
            return ____result;
        }
    }
}
