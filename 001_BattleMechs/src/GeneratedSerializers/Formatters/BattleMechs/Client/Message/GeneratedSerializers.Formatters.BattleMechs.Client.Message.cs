#pragma warning disable 219
#pragma warning disable 168

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    using System.Collections.Generic;
    using MessagePack;


    /// <summary>
    /// Formatter for RangeModifier: three int fields, each written under its own name as one map
    /// entry.
    /// </summary>
    public sealed class RangeModifierFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.RangeModifier>
    {
        /// <summary>
        /// Maps each key name to the index used by the switch in Deserialize; an index must match
        /// the position of the same name in ____stringByteKeys.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Each key name already encoded as a complete MessagePack string (header plus UTF-8
        /// bytes), so Serialize copies it with WriteRaw instead of re-encoding it on every call;
        /// for example "fromHpPercent" has 13 ASCII characters and encodes to 14 bytes.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Both tables are built once per formatter instance and are only read afterwards, so one
        /// instance can serve many calls.
        /// </summary>
        public RangeModifierFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "fromHpPercent", 0 },
                { "incomePercent", 1 },
                { "outcomePercent", 2 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("fromHpPercent"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("incomePercent"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("outcomePercent")
            };
        }

        /// <summary>
        /// Writes value starting at offset and returns the number of bytes written; the helpers
        /// take the buffer by ref so they can swap in a larger array, so callers must keep using
        /// the array left in bytes.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.RangeModifier value, MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message is written as a single MessagePack nil in place of a map, and
            // Deserialize turns that nil back into null.
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;

            // The header holds the entry count in a single fixmap byte, so the count must equal
            // the number of key/value pairs written below (3 here) and stay within fixmap's limit
            // of 15.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);

            // Each entry is the raw key bytes followed by the value; keys are emitted in table
            // order 0, 1, 2.
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.fromHpPercent);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.incomePercent);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.outcomePercent);
            // Every write added its own length to offset, so the difference is the total size of
            // the map; for example, if the header took 1 byte and the entries took 45, this
            // returns 46.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one RangeModifier map at offset; readSize reports how many bytes it consumed so
        /// the caller can move past it.
        /// </summary>
        public global::BattleMechs.Client.Message.RangeModifier Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil is a single byte, which is why readSize is set to 1 before null is returned.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;

            // The entry count comes from the data, not from the three fields this type knows, so
            // maps with extra or missing entries are still read.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Fields whose key never appears in the map stay at these defaults; for example, a map
            // holding only incomePercent=10 yields fromHpPercent=0 and outcomePercent=0.
            var __fromHpPercent__ = default(int);
            var __incomePercent__ = default(int);
            var __outcomePercent__ = default(int);

            // The loop's step adds readSize after each entry, so every branch below must leave
            // readSize set to the size of the value it just read or skipped.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // Reads the key as a byte segment and advances past it; the value starts right
                // after it.
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unknown names are not an error: the value is skipped as one whole block, which
                // may be a nested map or array, so later entries stay aligned.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // The index comes from ____keyMapping, so each case reads the value with the type
                // Serialize wrote for that key.
                switch (key)
                {
                    case 0:
                        __fromHpPercent__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __incomePercent__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __outcomePercent__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    // Skips the value for any index that has no case, keeping the same offset rule
                    // as the unknown-key branch.
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize now holds the size of the whole map, from its header to its last value,
            // rather than the size of the last value.
            readSize = offset - startOffset;

            // The object is created only after the whole map is read, so a read that throws
            // partway returns no partly filled message.
            var ____result = new global::BattleMechs.Client.Message.RangeModifier();
            ____result.fromHpPercent = __fromHpPercent__;
            ____result.incomePercent = __incomePercent__;
            ____result.outcomePercent = __outcomePercent__;
            return ____result;
        }
    }

    /// <summary>
    /// Formatter for DoneUpgrade: an enum, two strings and two ints, with the enum and strings
    /// handled by formatters from the resolver.
    /// </summary>
    public sealed class DoneUpgradeFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.DoneUpgrade>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public DoneUpgradeFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "type", 0 },
                { "itemType", 1 },
                { "itemId", 2 },
                { "level", 3 },
                { "rank", 4 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("type"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("itemType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("itemId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("level"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("rank")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.DoneUpgrade value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;

            // Five entries: type, itemType, itemId, level and rank, written in that order.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // GetFormatterWithVerify looks up the resolver's formatter for UpgradeType and fails
            // if the resolver has none, so the resolver passed in must handle this enum.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Serialize(ref bytes, offset, value.type, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // The string fields go through the resolver's string formatter, which also decides how
            // a null string is encoded.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.itemType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.itemId, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.level);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rank);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.DoneUpgrade Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;

            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Unlike the other locals, type starts at UpgradeType.MECH, so a map without a "type"
            // key yields MECH.
            var __type__ = global::BattleMechs.Client.Message.UpgradeType.MECH;
            var __itemType__ = default(string);
            var __itemId__ = default(string);
            var __level__ = default(int);
            var __rank__ = default(int);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                switch (key)
                {
                    case 0:
                        // The resolver's formatter sets readSize to the bytes it consumed, which
                        // the loop step then adds to offset.
                        __type__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __itemType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __itemId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __level__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __rank__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            readSize = offset - startOffset;

            var ____result = new global::BattleMechs.Client.Message.DoneUpgrade();
            ____result.type = __type__;
            ____result.itemType = __itemType__;
            ____result.itemId = __itemId__;
            ____result.level = __level__;
            ____result.rank = __rank__;
            return ____result;
        }
    }

    /// <summary>
    /// Formatter for DronInfoMessage: two strings plus seven numbers, three of them 64-bit.
    /// </summary>
    public sealed class DronInfoMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.DronInfoMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public DronInfoMessageFormatter()
        {
            // Nine names with indexes 0 to 8; the switch cases in Deserialize and the positions in
            // ____stringByteKeys follow the same numbering.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "id", 0 },
                { "dronType", 1 },
                { "endTime", 2 },
                { "rewardsLeft", 3 },
                { "nextRewardTime", 4 },
                { "hardPerPeriod", 5 },
                { "softPerPeriod", 6 },
                { "rpPerPeriod", 7 },
                { "dronRewardPeriod", 8 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("id"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("dronType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("endTime"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("rewardsLeft"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("nextRewardTime"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("hardPerPeriod"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("softPerPeriod"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("rpPerPeriod"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("dronRewardPeriod")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.DronInfoMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;

            // Nine entries, still within the 15 a fixmap header can count.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 9);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.dronType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // endTime, nextRewardTime and softPerPeriod are written with WriteInt64 and read with
            // ReadInt64; the other numeric fields use the 32-bit calls, so changing a field's type
            // means changing both methods.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.endTime);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rewardsLeft);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.nextRewardTime);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardPerPeriod);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.softPerPeriod);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rpPerPeriod);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.dronRewardPeriod);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.DronInfoMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;

            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Each local keeps its default until its key is found, so a map holding only "id"
            // yields null dronType and zero for every number.
            var __id__ = default(string);
            var __dronType__ = default(string);
            var __endTime__ = default(long);
            var __rewardsLeft__ = default(int);
            var __nextRewardTime__ = default(long);
            var __hardPerPeriod__ = default(int);
            var __softPerPeriod__ = default(long);
            var __rpPerPeriod__ = default(int);
            var __dronRewardPeriod__ = default(int);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                switch (key)
                {
                    case 0:
                        __id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __dronType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __endTime__ = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 3:
                        __rewardsLeft__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __nextRewardTime__ = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 5:
                        __hardPerPeriod__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        __softPerPeriod__ = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 7:
                        __rpPerPeriod__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        __dronRewardPeriod__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Gives the caller the full map size, not the size of the last value read in the loop.
            readSize = offset - startOffset;

            var ____result = new global::BattleMechs.Client.Message.DronInfoMessage();
            ____result.id = __id__;
            ____result.dronType = __dronType__;
            ____result.endTime = __endTime__;
            ____result.rewardsLeft = __rewardsLeft__;
            ____result.nextRewardTime = __nextRewardTime__;
            ____result.hardPerPeriod = __hardPerPeriod__;
            ____result.softPerPeriod = __softPerPeriod__;
            ____result.rpPerPeriod = __rpPerPeriod__;
            ____result.dronRewardPeriod = __dronRewardPeriod__;
            return ____result;
        }
    }

    /// <summary>
    /// Formatter for DoubleListMessage: one entry, "Doubles", whose value is a list of doubles.
    /// </summary>
    public sealed class DoubleListMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.DoubleListMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public DoubleListMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Doubles", 0 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Doubles")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.DoubleListMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;

            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 1);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The resolver supplies the List<double> formatter, which writes the whole list as the
            // value of this single entry.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<double>>().Serialize(ref bytes, offset, value.Doubles, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.DoubleListMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;

            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Without a "Doubles" key, or with a nil value, Doubles is left null rather than an
            // empty list.
            var __Doubles__ = default(System.Collections.Generic.List<double>);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                switch (key)
                {
                    case 0:
                        // Reads the whole list in one call; readSize then covers every element so
                        // the loop lands on the next key.
                        __Doubles__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<double>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            readSize = offset - startOffset;

            var ____result = new global::BattleMechs.Client.Message.DoubleListMessage();
            ____result.Doubles = __Doubles__;
            return ____result;
        }
    }

    /// <summary>
    /// Formatter for Double2DListMessage: one entry, "Lists", holding a list of DoubleListMessage
    /// maps, which gives a list of lists of doubles.
    /// </summary>
    public sealed class Double2DListMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Double2DListMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public Double2DListMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Lists", 0 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Lists")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Double2DListMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;

            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 1);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The resolver's list formatter writes the outer array and gets each element's
            // encoding from the formatter the resolver supplies for DoubleListMessage, so each
            // inner list becomes its own one-entry map.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.DoubleListMessage>>().Serialize(ref bytes, offset, value.Lists, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Double2DListMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;

            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Lists stays null when the key is absent; element values are whatever the element
            // formatter returns, including null for a nil element.
            var __Lists__ = default(System.Collections.Generic.List<global::BattleMechs.Client.Message.DoubleListMessage>);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                switch (key)
                {
                    case 0:
                        // One call consumes the outer list and all inner maps, and readSize
                        // reports their combined size.
                        __Lists__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.DoubleListMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Overwrites the last value's size with the bytes taken by the whole message, so a
            // caller reading it inside a larger structure advances past all of it.
            readSize = offset - startOffset;

            var ____result = new global::BattleMechs.Client.Message.Double2DListMessage();
            ____result.Lists = __Lists__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
