/*
 * Converts a GameModeQueueParamsMessage to and from a MessagePack map of four named entries. Three
 * entries are lists of GameModeQueueParams or GameModeParams, and one is a boolean. Each list goes
 * through a list formatter from the resolver, which in turn calls the element formatter for every
 * item. Serializing one message can therefore walk every queue and mode object it contains.
 * Deserialize reads the map in any key order, skips unknown keys, and assigns the collected values
 * to a new object at the end.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.GameMode
{
    using global::System;
    using global::MessagePack;

    public sealed class GameModeQueueParamsMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage>
    {
        /// <summary>
        /// Key numbers must agree with the indexes in ____stringByteKeys and with the switch cases
        /// in Deserialize.
        /// </summary>
        private static readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
        {
            { "Queues", 0 },
            { "DefaultQueues", 1 },
            { "Modes", 2 },
            { "SquadsAvailableInSkirmish", 3 },
        };

        /// <summary>
        /// Pre-encoded key strings that Serialize copies as raw bytes, indexed by the same numbers
        /// as ____keyMapping.
        /// </summary>
        private static readonly byte[][] ____stringByteKeys = new []
        {
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Queues"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("DefaultQueues"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Modes"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("SquadsAvailableInSkirmish"),
        };

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // The header promises four pairs, the single byte 0x84, so all four writes below must
            // always run.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // Queues and DefaultQueues share one list type, so both use the same formatter. A null
            // list is written as nil, and each element becomes a nested map through its own
            // element formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>>().Serialize(ref bytes, offset, value.Queues, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>>().Serialize(ref bytes, offset, value.DefaultQueues, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // Each GameModeParams element becomes a nested two-entry map.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeParams>>().Serialize(ref bytes, offset, value.Modes, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.SquadsAvailableInSkirmish);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker is one byte, so readSize is 1 and the method returns null without
            // reading further.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the number of key/value pairs. readSize here covers only the header, which
            // the next line steps past.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // Lists left at null mean the key was absent or was sent as nil. Callers cannot tell
            // these two cases apart from the result.
            global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams> __Queues__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>);
            global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams> __DefaultQueues__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>);
            global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeParams> __Modes__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeParams>);
            bool __SquadsAvailableInSkirmish__ = default(bool);

            // Every branch must leave readSize as the size of the value it consumed, because the
            // step clause adds it to offset before the next key is read.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // A key missing from the table has its value skipped whole, however deeply nested,
                // by ReadNextBlock.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // The list formatter reports in readSize the size of the whole list,
                        // nested maps included.
                        __Queues__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __DefaultQueues__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __Modes__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeParams>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __SquadsAvailableInSkirmish__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            
            // Total bytes consumed by this map, which an enclosing reader uses to advance its own
            // offset.
            readSize = offset - startOffset;
            
            // Built after the loop with a parameterless constructor, so the type must keep one and
            // keep public setters for these four properties.
            var ____result = new global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage();
            ____result.Queues = __Queues__;
            ____result.DefaultQueues = __DefaultQueues__;
            ____result.Modes = __Modes__;
            ____result.SquadsAvailableInSkirmish = __SquadsAvailableInSkirmish__;
            return ____result;
        }
    }
}
