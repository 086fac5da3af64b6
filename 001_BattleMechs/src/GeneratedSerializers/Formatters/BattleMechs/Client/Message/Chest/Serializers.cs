/*
 * Converts three chest-related client messages and two balance messages to and from MessagePack
 * maps keyed by property name, with one formatter class per message type. Each formatter's
 * constructor builds two parallel tables: a byte-level lookup from a UTF-8 key to a field index,
 * and the same keys already encoded as MessagePack strings. Serialize writes a map header and then
 * every field in index order, and returns the number of bytes written. Deserialize reads the map
 * entries in whatever order they arrive, resolves each key to its index, skips keys it does not
 * know, and builds the object only after the whole map has been read. Strings, lists, nullables
 * and collections are handed to the resolver passed into each call, so that resolver must supply a
 * formatter for each of those types.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest {
    #pragma warning disable 219
    #pragma warning disable 168

    /// <summary>
    /// Handles BattleChestInfoLite as a four-entry map: one string field and three int fields. The
    /// field index used by the lookup table, the position in the pre-encoded key array and the
    /// switch case number must all agree for each property. Adding a property means updating the
    /// table, the key array, the header count, the write sequence, the locals, the switch and the
    /// final assignments together.
    /// </summary>
    public sealed class BattleChestInfoLiteFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Chest.BattleChestInfoLite>
    {
        /// <summary>
        /// Maps the raw UTF-8 bytes of an incoming key to its field index without allocating a
        /// string. Its values 0 to 3 are the case labels in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds each key as a complete MessagePack string, meaning a header followed by the UTF-8
        /// text, so Serialize can copy it with WriteRaw instead of encoding it on every call. For
        /// example, "ChestType" is 9 bytes of text and fits a fixstr, so its entry is 10 bytes: a
        /// one-byte header plus the text.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Both tables are built once per formatter instance and list the same four names in the
        /// same order. Entry i of the byte array must be the name that maps to i.
        /// </summary>
        public BattleChestInfoLiteFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ChestType", 0 },
                { "CurrentHonor", 1 },
                { "CurrentChestHonor", 2 },
                { "NextChestHonor", 3 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ChestType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("CurrentHonor"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("CurrentChestHonor"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("NextChestHonor"),
            };
        }

        /// <summary>
        /// A null value becomes a single nil byte, and 1 is returned. Otherwise the method writes a
        /// map header and four key/value pairs and returns the bytes written. The buffer is passed
        /// by ref because the write helpers may replace it with a larger array when it runs out of
        /// room.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Chest.BattleChestInfoLite value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // A fixmap header is one byte and can describe at most 15 entries. The count 4 must
            // equal the number of key/value pairs written below, or a reader would treat the wrong
            // bytes as keys.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The string goes through the resolver's string formatter, which writes nil for a null
            // ChestType.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ChestType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // WriteInt32 picks the smallest integer encoding for the value. For example, 120 fits
            // in one positive fixint byte, while 300 needs a uint16 marker plus two bytes, three
            // bytes in all.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.CurrentHonor);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.CurrentChestHonor);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.NextChestHonor);
            // Every write above moved offset forward by its own size, so this difference is the
            // total length of the map.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one map starting at offset. The out readSize tells the caller how many bytes were
        /// consumed, so the caller can continue after this value.
        /// </summary>
        public global::BattleMechs.Client.Message.Chest.BattleChestInfoLite Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // A nil marker occupies exactly one byte, so the caller advances by 1 and receives
                // null.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // ReadMapHeader accepts fixmap, map16 and map32 headers. The loop is bounded by the
            // count found in the data rather than by 4, so maps with extra or missing entries are
            // read through to their end.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // These locals start at their defaults. A key that never appears leaves null for
            // ChestType and 0 for the honor values in the result.
            string __ChestType__ = default(string);
            int __CurrentHonor__ = default(int);
            int __CurrentChestHonor__ = default(int);
            int __NextChestHonor__ = default(int);

            for (int i = 0; i < length; i++)
            {
                // The key is read as a segment pointing into the buffer, which is all the lookup
                // table needs, so no string is created.
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // For a key the table does not know, ReadNextBlock skips the whole value that
                // follows it, including nested maps or arrays. This keeps offset on the next key,
                // so a sender that adds fields does not break this reader.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    offset += readSize;
                    continue;
                }

                // If the same key appears twice, each occurrence is read and the later value
                // overwrites the earlier one.
                switch (key)
                {
                    case 0:
                        __ChestType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __CurrentHonor__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __CurrentChestHonor__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __NextChestHonor__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // Each case set readSize to the length of the value it just consumed. Advancing by
                // that amount lands on the next key.
                offset += readSize;
            }

            // readSize is reused here to report the total size of the map, header included, back
            // to the caller.
            readSize = offset - startOffset;
            
            // The object is created only after the loop, with its parameterless constructor, and
            // then filled through property setters. The type therefore needs both.
            var ____result = new global::BattleMechs.Client.Message.Chest.BattleChestInfoLite();
            ____result.ChestType = __ChestType__;
            ____result.CurrentHonor = __CurrentHonor__;
            ____result.CurrentChestHonor = __CurrentChestHonor__;
            ____result.NextChestHonor = __NextChestHonor__;
            return ____result;
        }
    }

    /// <summary>
    /// Handles ChestRewardMessage as a seven-entry map mixing a long, ints, strings and a nested
    /// collection of content items. The same index agreement between lookup table, key array and
    /// switch applies here, with indices 0 to 6.
    /// </summary>
    public sealed class ChestRewardMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Chest.ChestRewardMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public ChestRewardMessageFormatter()
        {
            // Indices 0 to 6 follow the order in which Serialize writes the fields. Deserialize
            // does not depend on that order.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Duration", 0 },
                { "LeagueType", 1 },
                { "LeagueDivision", 2 },
                { "Contents", 3 },
                { "ShardsDelta", 4 },
                { "Status", 5 },
                { "ShardsLabelUI", 6 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Duration"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("LeagueType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("LeagueDivision"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Contents"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardsDelta"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Status"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardsLabelUI"),
            };
        }

        /// <summary>
        /// A null message is written as nil, and 1 is returned. Otherwise the method writes seven
        /// pairs and returns their total size.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Chest.ChestRewardMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Seven entries is still within the 15-entry fixmap limit, so a one-byte header is
            // enough.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 7);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // Duration is a long and uses WriteInt64, which also chooses the shortest integer form
            // for the value. A small duration therefore costs as little as one byte.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.Duration);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.LeagueType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.LeagueDivision);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            // Contents is passed to whatever formatter the resolver provides for Collection of
            // ContentItemInfo. GetFormatterWithVerify throws if the resolver has none registered.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Serialize(ref bytes, offset, value.Contents, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ShardsDelta);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // Status and ShardsLabelUI follow as the last two strings, at indices 5 and 6.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Status, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ShardsLabelUI, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Same entry-by-entry reading as the other formatters. Fields whose keys are absent keep
        /// the defaults declared below.
        /// </summary>
        public global::BattleMechs.Client.Message.Chest.ChestRewardMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The entry count comes from the data and may differ from 7.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            long __Duration__ = default(long);
            string __LeagueType__ = default(string);
            int __LeagueDivision__ = default(int);
            // The contents collection stays at its type's default if no Contents key is present.
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo> __Contents__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>);
            int __ShardsDelta__ = default(int);
            string __Status__ = default(string);
            string __ShardsLabelUI__ = default(string);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unknown keys are skipped together with their values, so the loop still consumes
                // exactly length entries.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    offset += readSize;
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // ReadInt64 accepts any MessagePack integer encoding that fits a long. For
                        // example, a Duration written as 90 occupies one byte and is read back as
                        // 90.
                        __Duration__ = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        __LeagueType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __LeagueDivision__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        // The nested formatter reports its own byte count through readSize, and
                        // that count is added to offset after the switch.
                        __Contents__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __ShardsDelta__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        __Status__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 6:
                        __ShardsLabelUI__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // offset now sits on the next key, or on the first byte after the map once the
                // last entry has been read.
                offset += readSize;
            }

            // The total consumed is reported from the position recorded before the map header.
            readSize = offset - startOffset;
            
            // Properties are assigned from the locals only after all entries have been read, so
            // the order of keys in the input does not matter.
            var ____result = new global::BattleMechs.Client.Message.Chest.ChestRewardMessage();
            ____result.Duration = __Duration__;
            ____result.LeagueType = __LeagueType__;
            ____result.LeagueDivision = __LeagueDivision__;
            ____result.Contents = __Contents__;
            ____result.ShardsDelta = __ShardsDelta__;
            ____result.Status = __Status__;
            ____result.ShardsLabelUI = __ShardsLabelUI__;
            return ____result;
        }
    }

    /// <summary>
    /// Handles WalletUpdateMessage as a two-entry map. Both entries are collections of content
    /// items, and both go through the same resolver formatter.
    /// </summary>
    public sealed class WalletUpdateMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Chest.WalletUpdateMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public WalletUpdateMessageFormatter()
        {
            // Two indices: 0 for CurrentContent and 1 for ContentDelta.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "CurrentContent", 0 },
                { "ContentDelta", 1 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("CurrentContent"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ContentDelta"),
            };
        }

        /// <summary>
        /// A null message is written as one nil byte. Otherwise the method writes a two-entry map
        /// with both collections in index order.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Chest.WalletUpdateMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // The header count 2 must match the two pairs written next.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The formatter is looked up from the resolver on each call, not cached in a field, so
            // a different resolver can supply a different collection formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Serialize(ref bytes, offset, value.CurrentContent, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Serialize(ref bytes, offset, value.ContentDelta, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Chest.WalletUpdateMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker gives a null message and a readSize of 1.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The declared entry count drives the loop below, whatever number the sender wrote.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo> __CurrentContent__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>);
            // Both collections keep their type's default value when their key is missing from the
            // map.
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo> __ContentDelta__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // A key not in the table has its value skipped whole, so one unexpected field does
                // not misalign the two expected ones.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    offset += readSize;
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // The nested formatter sets readSize to the number of bytes it consumed
                        // for this collection.
                        __CurrentContent__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        // ContentDelta is read the same way as CurrentContent, through the same
                        // formatter type.
                        __ContentDelta__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            // Reports the full map size, from the header through the last value.
            readSize = offset - startOffset;
            
            // Built after the loop with both properties assigned, even if one or both were absent
            // from the input.
            var ____result = new global::BattleMechs.Client.Message.Chest.WalletUpdateMessage();
            ____result.CurrentContent = __CurrentContent__;
            ____result.ContentDelta = __ContentDelta__;
            return ____result;
        }
    }

#pragma warning restore 168
#pragma warning restore 219
}

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance {
    #pragma warning disable 219
    #pragma warning disable 168

    /// <summary>
    /// Handles MechBalance, which has 17 fields: strings, ints, a double, and lists of ints and
    /// strings. It is the only formatter here with more than 15 entries, which is why its header is
    /// written differently from the others.
    /// </summary>
    public sealed class MechBalanceFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.balance.MechBalance>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public MechBalanceFormatter()
        {
            // Indices 0 to 16, matching the positions in the key array and the switch cases in
            // Deserialize.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Name", 0 },
                { "Description", 1 },
                { "HealthPoints", 2 },
                { "TypeId", 3 },
                { "Level", 4 },
                { "DisplayLevel", 5 },
                { "Rank", 6 },
                { "Ability", 7 },
                { "AbilityKey", 8 },
                { "AbilityIcon", 9 },
                { "SpeedScale", 10 },
                { "MoveSpeed", 11 },
                { "EquipSlotFlags", 12 },
                { "SlotPosFlags", 13 },
                { "AbilityTimers", 14 },
                { "ModuleSlotTypes", 15 },
                { "ModuleSlotUnlockLevels", 16 },
            };

            // The 17 keys are pre-encoded in the same order as the lookup table. Entry i must be
            // the name that maps to index i.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Name"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Description"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("HealthPoints"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("TypeId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Level"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("DisplayLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Rank"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Ability"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("AbilityKey"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("AbilityIcon"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("SpeedScale"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("MoveSpeed"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("EquipSlotFlags"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("SlotPosFlags"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("AbilityTimers"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleSlotTypes"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleSlotUnlockLevels"),
            };
        }

        /// <summary>
        /// A null value is written as nil. Otherwise the method writes a 17-entry map and returns
        /// its total size.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.balance.MechBalance value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Seventeen entries exceed the 15-entry fixmap limit, so WriteMapHeader is used. It
            // chooses the encoding from the count, here a map16 header of three bytes: a marker
            // plus a two-byte count.
            offset += MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 17);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Description, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // HealthPoints, Level, DisplayLevel, Rank and MoveSpeed are all ints written with the
            // compact integer encoding.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.HealthPoints);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.TypeId, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Level);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.DisplayLevel);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Rank);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Ability, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.AbilityKey, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.AbilityIcon, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[10]);
            // WriteDouble stores SpeedScale as a float64, nine bytes including the marker.
            offset += MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.SpeedScale);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[11]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.MoveSpeed);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[12]);
            // Lists are passed to the resolver's list formatter. A null list is written as nil and
            // read back as null.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Serialize(ref bytes, offset, value.EquipSlotFlags, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[13]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Serialize(ref bytes, offset, value.SlotPosFlags, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[14]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Serialize(ref bytes, offset, value.AbilityTimers, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[15]);
            // ModuleSlotTypes is the only string list. Every other list in this message holds
            // ints.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref bytes, offset, value.ModuleSlotTypes, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[16]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Serialize(ref bytes, offset, value.ModuleSlotUnlockLevels, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the map entries one by one. Any of the 17 keys may be missing, repeated or out of
        /// order.
        /// </summary>
        public global::BattleMechs.Client.Message.balance.MechBalance Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The count may arrive as a fixmap, map16 or map32 header. ReadMapHeader returns the
            // count either way and sets readSize to the header's length.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            string __Name__ = default(string);
            string __Description__ = default(string);
            int __HealthPoints__ = default(int);
            string __TypeId__ = default(string);
            int __Level__ = default(int);
            int __DisplayLevel__ = default(int);
            int __Rank__ = default(int);
            string __Ability__ = default(string);
            string __AbilityKey__ = default(string);
            string __AbilityIcon__ = default(string);
            // SpeedScale stays 0.0 if its key is absent, and the int fields stay 0.
            double __SpeedScale__ = default(double);
            int __MoveSpeed__ = default(int);
            global::System.Collections.Generic.List<int> __EquipSlotFlags__ = default(global::System.Collections.Generic.List<int>);
            global::System.Collections.Generic.List<int> __SlotPosFlags__ = default(global::System.Collections.Generic.List<int>);
            global::System.Collections.Generic.List<int> __AbilityTimers__ = default(global::System.Collections.Generic.List<int>);
            global::System.Collections.Generic.List<string> __ModuleSlotTypes__ = default(global::System.Collections.Generic.List<string>);
            // The list fields stay null when their keys are missing.
            global::System.Collections.Generic.List<int> __ModuleSlotUnlockLevels__ = default(global::System.Collections.Generic.List<int>);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Keys outside the 17 known names are skipped value and all.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    offset += readSize;
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __Description__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        // ReadInt32 accepts any integer encoding the sender used, as long as the
                        // value fits an int.
                        __HealthPoints__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __TypeId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __Level__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        __DisplayLevel__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        __Rank__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        __Ability__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 8:
                        __AbilityKey__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 9:
                        __AbilityIcon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        // ReadDouble reads the float64 written by Serialize.
                        __SpeedScale__ = MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 11:
                        __MoveSpeed__ = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 12:
                        __EquipSlotFlags__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 13:
                        __SlotPosFlags__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 14:
                        __AbilityTimers__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 15:
                        // The string list is decoded by the resolver's List of string formatter.
                        __ModuleSlotTypes__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 16:
                        __ModuleSlotUnlockLevels__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // Advances past the value that was just read, or the value that was just skipped.
                offset += readSize;
            }

            // Total bytes for the map, so a caller reading a larger structure can continue after
            // it.
            readSize = offset - startOffset;
            
            // All 17 properties are assigned, so a missing key overwrites any default the
            // constructor may set with null or zero.
            var ____result = new global::BattleMechs.Client.Message.balance.MechBalance();
            ____result.Name = __Name__;
            ____result.Description = __Description__;
            ____result.HealthPoints = __HealthPoints__;
            ____result.TypeId = __TypeId__;
            ____result.Level = __Level__;
            ____result.DisplayLevel = __DisplayLevel__;
            ____result.Rank = __Rank__;
            ____result.Ability = __Ability__;
            ____result.AbilityKey = __AbilityKey__;
            ____result.AbilityIcon = __AbilityIcon__;
            ____result.SpeedScale = __SpeedScale__;
            ____result.MoveSpeed = __MoveSpeed__;
            ____result.EquipSlotFlags = __EquipSlotFlags__;
            ____result.SlotPosFlags = __SlotPosFlags__;
            ____result.AbilityTimers = __AbilityTimers__;
            ____result.ModuleSlotTypes = __ModuleSlotTypes__;
            ____result.ModuleSlotUnlockLevels = __ModuleSlotUnlockLevels__;
            return ____result;
        }
    }

    /// <summary>
    /// Handles EffectStatsMessage as a three-entry map. EffectChance is a nullable double, and the
    /// other two fields are plain doubles.
    /// </summary>
    public sealed class EffectStatsMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.balance.EffectStatsMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public EffectStatsMessageFormatter()
        {
            // Three indices: EffectChance 0, EffectDuration 1, EffectValue 2.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "EffectChance", 0 },
                { "EffectDuration", 1 },
                { "EffectValue", 2 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("EffectChance"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("EffectDuration"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("EffectValue"),
            };
        }

        /// <summary>
        /// A null message is written as one nil byte. Otherwise the method writes three pairs in
        /// index order.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.balance.EffectStatsMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Three entries fit a one-byte fixmap header.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The nullable goes through the resolver. A null EffectChance is written as nil, and a
            // present value as a number, so a reader can tell no chance apart from a chance of 0.
            offset += formatterResolver.GetFormatterWithVerify<double?>().Serialize(ref bytes, offset, value.EffectChance, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // The non-nullable doubles are written directly as float64 values.
            offset += MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.EffectDuration);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.EffectValue);
            return offset - startOffset;
        }

        /// <summary>
        /// Nil input returns null with a readSize of 1. Otherwise the method reads up to the
        /// declared number of entries.
        /// </summary>
        public global::BattleMechs.Client.Message.balance.EffectStatsMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // Starts as null, so both a missing EffectChance key and an explicit nil value yield
            // null.
            double? __EffectChance__ = default(double?);
            double __EffectDuration__ = default(double);
            double __EffectValue__ = default(double);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // An unknown key has its value skipped so the remaining keys are still read at the
                // right positions.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    offset += readSize;
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // The nullable formatter returns null for a nil marker and the number
                        // otherwise, setting readSize in both cases.
                        __EffectChance__ = formatterResolver.GetFormatterWithVerify<double?>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        // EffectDuration and EffectValue default to 0.0 when their keys are
                        // absent.
                        __EffectDuration__ = MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 2:
                        __EffectValue__ = MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            // Reports the total bytes consumed by this map to the caller.
            readSize = offset - startOffset;
            
            // The three properties are set after the loop from whatever values were read or left
            // at their defaults.
            var ____result = new global::BattleMechs.Client.Message.balance.EffectStatsMessage();
            ____result.EffectChance = __EffectChance__;
            ____result.EffectDuration = __EffectDuration__;
            ____result.EffectValue = __EffectValue__;
            return ____result;
        }
    }

#pragma warning restore 168
#pragma warning restore 219
}
