/*
 * Converts three client message types to and from MessagePack maps whose keys are the field names
 * as strings. Each formatter builds two tables once in its constructor: pre-encoded key strings
 * for writing, and a name-to-index lookup for reading. Serialize writes a map header, then each
 * key's raw bytes followed by its value, in one fixed order. Deserialize walks the map in whatever
 * order it arrives, dispatches on the looked-up index and skips names it does not know. Nested
 * objects, strings and lists go to formatters fetched from the resolver passed in. Both tables and
 * the switch cases must stay aligned by index.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    using MessagePack;

    /// <summary>
    /// Handles MechMessage as a 33-entry string-keyed map. Its two readonly tables are filled once
    /// per instance and only read afterwards.
    /// </summary>
    public sealed class MechMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.MechMessage>
    {
        /// <summary>
        /// Maps each key's UTF-8 bytes to the case number used in Deserialize's switch. Lookups
        /// compare bytes exactly, so "Modules" does not match "modules".
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds each key already encoded as a complete MessagePack string (header plus UTF-8
        /// bytes), indexed by the same numbers as the lookup. Serialize copies these with WriteRaw
        /// instead of encoding the name on every call.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Builds both key tables, so the cost of encoding the names is paid here rather than on
        /// each Serialize or Deserialize.
        /// </summary>
        public MechMessageFormatter()
        {
            // The numbers here are the switch cases in Deserialize. Renaming a key here changes
            // the name accepted on read but not the one written, which comes from the byte table
            // below, so both must be edited together.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "itemId", 0 },
                { "level", 1 },
                { "healthPoints", 2 },
                { "maxHealthPoints", 3 },
                { "repairTime", 4 },
                { "freeRepairsUntilDate", 5 },
                { "softRepairCost", 6 },
                { "freeRepairs", 7 },
                { "matchmakingLevel", 8 },
                { "presetIndex", 9 },
                { "hangarSlot", 10 },
                { "displayLevel", 11 },
                { "Modules", 12 },
                { "questInterest", 13 },
                { "skin", 14 },
                { "acquiredSkins", 15 },
                { "rank", 16 },
                { "SellPrice", 17 },
                { "EquipSlotList", 18 },
                { "hardUpgradeCost", 19 },
                { "softUpgradeCost", 20 },
                { "rpUpgradeCost", 21 },
                { "upgradeTime", 22 },
                { "minPlayerLevel", 23 },
                { "minMechLevel", 24 },
                { "hardFastUpgradeCost", 25 },
                { "nextUpgradeRank", 26 },
                { "BalanceName", 27 },
                { "RushUpgradeTime", 28 },
                { "RushHardFastUpgradeCost", 29 },
                { "id", 30 },
                { "analyticBundle", 31 },
                { "completedQuests", 32 }
            };

            // Serialize indexes this array by position, so the order must match the numbers in the
            // lookup above. For example, index 12 is "Modules", matching its lookup value 12 and
            // case 12 in the switch.
            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("itemId"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("level"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("healthPoints"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxHealthPoints"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("repairTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("freeRepairsUntilDate"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("softRepairCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("freeRepairs"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("matchmakingLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("presetIndex"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("hangarSlot"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("displayLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Modules"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("questInterest"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("skin"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("acquiredSkins"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("rank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("SellPrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("EquipSlotList"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("hardUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("softUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("rpUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("upgradeTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("minPlayerLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("minMechLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("hardFastUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("nextUpgradeRank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BalanceName"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("RushUpgradeTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("RushHardFastUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("id"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")
            };
        }

        /// <summary>
        /// Writes value at offset into bytes, which may be replaced by a larger array through the
        /// ref parameter. Returns the number of bytes written rather than the new offset, so
        /// callers add it to their own offset.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.MechMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message becomes a single nil, which keeps the returned count correct;
            // Deserialize's nil check reads it back as null.
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // Remembered so the return value is the whole span written, header and all pairs
            // included.
            var startOffset = offset;
            // The count 33 must equal the number of key/value pairs written below. A mismatch
            // would make a reader take the next object's bytes as part of this map, or stop early.
            // WriteMapHeader picks a larger header form when the count exceeds 15, which is why
            // this formatter does not use the fixed-map call the two smaller formatters use.
            offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 33);
            // Every pair is the raw pre-encoded key followed by its value. Keys are written in the
            // fixed order 0 through 32, although the reader accepts any order.
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Reference-typed fields go through the formatter the resolver supplies for their
            // type. GetFormatterWithVerify throws when the resolver has none, so every such type
            // used here must be registered with it.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.itemId, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // Integers are written in the smallest MessagePack form that holds them: a level of 5
            // costs one byte, while a level of 1000 costs three.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.level);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.healthPoints);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxHealthPoints);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // repairTime and freeRepairsUntilDate are long, so they use the 64-bit write and read
            // calls. On the wire they still take the smallest integer encoding that fits the
            // value.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.repairTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.freeRepairsUntilDate);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.softRepairCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.freeRepairs);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.matchmakingLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.presetIndex);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hangarSlot);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.displayLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            // Modules and EquipSlotList both hold MechItemMessage but in different container
            // types, so each is handled by the formatter the resolver returns for its own
            // container type.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.MechItemMessage>>().Serialize(ref bytes, offset, value.Modules, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            // Each boolean takes one byte; nextUpgradeRank further down uses the same call.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.questInterest);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.skin, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.acquiredSkins, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);
            // SellPrice is a nested object whose layout is decided entirely by the resolver's
            // formatter for IdWithLong.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Serialize(ref bytes, offset, value.SellPrice, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[18]);
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>>().Serialize(ref bytes, offset, value.EquipSlotList, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[19]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[20]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.softUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[21]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rpUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[22]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.upgradeTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[23]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.minPlayerLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[24]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.minMechLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[25]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardFastUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[26]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.nextUpgradeRank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[27]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.BalanceName, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[28]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.RushUpgradeTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[29]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.RushHardFastUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[30]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[31]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[32]);
            // completedQuests is the 33rd and last pair, which is where the count written in the
            // header must end.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);
            // Bytes written since startOffset; a null value takes the early return instead, giving
            // the nil's size.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one MechMessage starting at offset and reports through readSize how many bytes it
        /// consumed, so the caller can step past it. Fields absent from the input keep their
        /// defaults: null for strings, collections and nested objects, 0 for numbers and false for
        /// booleans.
        /// </summary>
        public global::BattleMechs.Client.Message.MechMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil in place of the map yields null. Nil is a single byte, hence readSize 1.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the number of pairs the sender declared, not 33. Maps with fewer or extra
            // entries are still read, as long as each key is a string.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            // From here offset points at the next unread byte. readSize is reused as the size of
            // the last item read, and the loop adds it to offset.
            offset += readSize;

            // Values are gathered in locals first and copied into a new object only after the
            // whole map has been read.
            var __itemId__ = default(string);
            var __level__ = default(int);
            var __healthPoints__ = default(int);
            var __maxHealthPoints__ = default(int);
            var __repairTime__ = default(long);
            var __freeRepairsUntilDate__ = default(long);
            var __softRepairCost__ = default(int);
            var __freeRepairs__ = default(int);
            var __matchmakingLevel__ = default(int);
            var __presetIndex__ = default(int);
            var __hangarSlot__ = default(int);
            var __displayLevel__ = default(int);
            var __Modules__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.MechItemMessage>);
            var __questInterest__ = default(bool);
            var __skin__ = default(string);
            var __acquiredSkins__ = default(global::BattleMechs.Client.Message.Collection<string>);
            var __rank__ = default(int);
            var __SellPrice__ = default(global::BattleMechs.Client.Message.IdWithLong);
            var __EquipSlotList__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>);
            var __hardUpgradeCost__ = default(int);
            var __softUpgradeCost__ = default(int);
            var __rpUpgradeCost__ = default(int);
            var __upgradeTime__ = default(int);
            var __minPlayerLevel__ = default(int);
            var __minMechLevel__ = default(int);
            var __hardFastUpgradeCost__ = default(int);
            var __nextUpgradeRank__ = default(bool);
            var __BalanceName__ = default(string);
            var __RushUpgradeTime__ = default(int);
            var __RushHardFastUpgradeCost__ = default(int);
            var __id__ = default(string);
            var __analyticBundle__ = default(global::BattleMechs.Client.Message.AnalyticBundle);
            var __completedQuests__ = default(global::BattleMechs.Client.Message.Collection<string>);

            // The increment adds the size of whichever value this pass consumed. Every branch must
            // therefore set readSize, or the next key would be read from the wrong position.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // Takes the key as a view of its UTF-8 bytes rather than as a new string. The
                // key's own size is added to offset before the value is looked at.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // A key not in the lookup, such as a name this type does not declare, has its
                // value skipped whole. ReadNextBlock returns the size of the complete next object,
                // including nested maps and arrays.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    // continue skips the switch but not the for increment, and that increment is
                    // what moves offset past the skipped value.
                    continue;
                }

                // A key that appears twice is assigned twice, so its last occurrence wins.
                switch (key)
                {
                    case 0:
                        __itemId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __level__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __healthPoints__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __maxHealthPoints__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        // ReadInt64 accepts any of the integer encodings, so a small repairTime
                        // that was written in one byte still reads back correctly.
                        __repairTime__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 5:
                        __freeRepairsUntilDate__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 6:
                        __softRepairCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        __freeRepairs__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        __matchmakingLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 9:
                        __presetIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 10:
                        __hangarSlot__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 11:
                        __displayLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 12:
                        // A nested formatter reports through readSize the size of the entire
                        // collection, so the loop steps straight past it to the next key.
                        __Modules__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.MechItemMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 13:
                        __questInterest__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 14:
                        __skin__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 15:
                        __acquiredSkins__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 16:
                        __rank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 17:
                        __SellPrice__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 18:
                        __EquipSlotList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 19:
                        __hardUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 20:
                        __softUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 21:
                        __rpUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 22:
                        __upgradeTime__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 23:
                        __minPlayerLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 24:
                        __minMechLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 25:
                        __hardFastUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 26:
                        __nextUpgradeRank__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 27:
                        __BalanceName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 28:
                        __RushUpgradeTime__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 29:
                        __RushHardFastUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 30:
                        __id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 31:
                        __analyticBundle__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 32:
                        __completedQuests__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // Any mapped number without a case is skipped like an unknown key, which keeps
                    // offset aligned with the next key.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed: the map header, every key and every value, skipped ones
            // included. For example, a map holding only "level": 5 takes a 1-byte header, a 6-byte
            // key and a 1-byte value, so readSize is 8.
            readSize = offset - startOffset;

            // Built with the parameterless constructor and then assigned field by field.
            // MechMessage therefore needs that constructor and writable members for all 33 fields.
            var result = new global::BattleMechs.Client.Message.MechMessage();
            result.itemId = __itemId__;
            result.level = __level__;
            result.healthPoints = __healthPoints__;
            result.maxHealthPoints = __maxHealthPoints__;
            result.repairTime = __repairTime__;
            result.freeRepairsUntilDate = __freeRepairsUntilDate__;
            result.softRepairCost = __softRepairCost__;
            result.freeRepairs = __freeRepairs__;
            result.matchmakingLevel = __matchmakingLevel__;
            result.presetIndex = __presetIndex__;
            result.hangarSlot = __hangarSlot__;
            result.displayLevel = __displayLevel__;
            result.Modules = __Modules__;
            result.questInterest = __questInterest__;
            result.skin = __skin__;
            result.acquiredSkins = __acquiredSkins__;
            result.rank = __rank__;
            result.SellPrice = __SellPrice__;
            result.EquipSlotList = __EquipSlotList__;
            result.hardUpgradeCost = __hardUpgradeCost__;
            result.softUpgradeCost = __softUpgradeCost__;
            result.rpUpgradeCost = __rpUpgradeCost__;
            result.upgradeTime = __upgradeTime__;
            result.minPlayerLevel = __minPlayerLevel__;
            result.minMechLevel = __minMechLevel__;
            result.hardFastUpgradeCost = __hardFastUpgradeCost__;
            result.nextUpgradeRank = __nextUpgradeRank__;
            result.BalanceName = __BalanceName__;
            result.RushUpgradeTime = __RushUpgradeTime__;
            result.RushHardFastUpgradeCost = __RushHardFastUpgradeCost__;
            result.id = __id__;
            result.analyticBundle = __analyticBundle__;
            result.completedQuests = __completedQuests__;
            return result;
        }
    }

    /// <summary>
    /// SlotsKeyValuePair is a two-entry map holding an integer key and a nested IdWithType value.
    /// It uses the same encode-by-index and decode-by-lookup scheme as the formatter above.
    /// </summary>
    public sealed class SlotsKeyValuePairFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.SlotsKeyValuePair>
    {
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public SlotsKeyValuePairFormatter()
        {
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "key", 0 },
                { "value", 1 }
            };

            // Index 0 is "key" and index 1 is "value", matching the lookup above and the order
            // Serialize writes them in.
            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("key"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("value")
            };
        }

        /// <summary>
        /// Returns the number of bytes written. bytes may be replaced by a larger array through the
        /// ref parameter.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.SlotsKeyValuePair value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The fixed-map call packs the count into the single header byte, and that form can
            // only express counts up to 15; 2 is within range. Adding fields past 15 would require
            // switching to WriteMapHeader, as MechMessage does.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.key);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // value.value is handed to the resolver's IdWithType formatter, which decides how a
            // null is written.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithType>().Serialize(ref bytes, offset, value.value, formatterResolver);
            // With key 3 and a value taking n bytes, this returns 1 + 4 + 1 + 6 + n: the header,
            // "key", a one-byte 3, "value", then the nested object.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the pair back with the same skip-unknown and last-wins rules as
        /// MechMessageFormatter. A missing key leaves 0, and a missing value leaves null.
        /// </summary>
        public global::BattleMechs.Client.Message.SlotsKeyValuePair Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The declared pair count drives the loop. An empty map gives a pair with key 0 and a
            // null value, consuming only the header byte.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var __key__ = default(int);
            var __value__ = default(global::BattleMechs.Client.Message.IdWithType);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                // This local holds the looked-up case number; it is separate from __key__, which
                // holds the field named key.
                int key;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // An unrecognised name's value is skipped whole via ReadNextBlock, and the
                    // loop increment then moves past it.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __key__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __value__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Covers the header plus every pair read or skipped.
            readSize = offset - startOffset;

            // Constructed only after the loop, so a read that throws partway through produces no
            // partly filled object.
            var result = new global::BattleMechs.Client.Message.SlotsKeyValuePair();
            result.key = __key__;
            result.value = __value__;
            return result;
        }
    }

    /// <summary>
    /// MechRewardMessage is a six-entry map mixing strings, integers and two lists of
    /// SlotsKeyValuePair.
    /// </summary>
    public sealed class MechRewardMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.MechRewardMessage>
    {
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public MechRewardMessageFormatter()
        {
            // Key names are matched exactly. This type uses "Skin" with a capital S, unlike "skin"
            // in MechMessage, so the two names are not interchangeable on the wire.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "mechType", 0 },
                { "mechLevel", 1 },
                { "mechRank", 2 },
                { "equipment", 3 },
                { "Skin", 4 },
                { "Modules", 5 }
            };

            // The order matches the lookup values 0 to 5 and the write order in Serialize.
            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mechType"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mechLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mechRank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("equipment"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Skin"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Modules")
            };
        }

        /// <summary>
        /// Writes the six pairs in a fixed order and returns the byte count. A null message writes
        /// a single nil.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.MechRewardMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Six fits the single-byte fixed-map header. This count must track the number of pairs
            // written below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 6);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.mechType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.mechLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.mechRank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // equipment and Modules share the type List<SlotsKeyValuePair>, so both use the same
            // resolver formatter. How each element is encoded depends on what the resolver returns
            // for SlotsKeyValuePair.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.SlotsKeyValuePair>>().Serialize(ref bytes, offset, value.equipment, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Skin, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            // Modules here is a list of slot pairs, a different shape from MechMessage's Modules,
            // even though the key string is the same.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.SlotsKeyValuePair>>().Serialize(ref bytes, offset, value.Modules, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the map in any order. Absent fields stay null or 0, and the last occurrence of a
        /// repeated key wins.
        /// </summary>
        public global::BattleMechs.Client.Message.MechRewardMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // This is the sender's pair count, which may differ from 6: unknown names are skipped,
            // and missing ones are left at their defaults.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var __mechType__ = default(string);
            var __mechLevel__ = default(int);
            var __mechRank__ = default(int);
            var __equipment__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.SlotsKeyValuePair>);
            var __Skin__ = default(string);
            var __Modules__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.SlotsKeyValuePair>);

            // Each pass reads a key, then a value whose size the increment adds to offset.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // Lookup is by exact bytes; an unmatched name has its whole value skipped.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __mechType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __mechLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __mechRank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        // The list formatter reports through readSize the size of the entire list,
                        // including all its nested pairs.
                        __equipment__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.SlotsKeyValuePair>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __Skin__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        __Modules__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.SlotsKeyValuePair>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Bytes consumed from the original offset to the end of the last pair.
            readSize = offset - startOffset;

            // Members are set from the locals only after the loop has finished.
            var result = new global::BattleMechs.Client.Message.MechRewardMessage();
            result.mechType = __mechType__;
            result.mechLevel = __mechLevel__;
            result.mechRank = __mechRank__;
            result.equipment = __equipment__;
            result.Skin = __Skin__;
            result.Modules = __Modules__;
            return result;
        }
    }

}
