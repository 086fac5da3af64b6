/*
 * Converts a RewardItemMessage to and from a MessagePack map of 23 entries keyed by field name.
 * Serialize emits the entries in index order, using raw integer writes for the int and long fields
 * and resolver formatters for the strings, the two IdWithLong values and the UpgradeType enum.
 * Deserialize accepts the keys in any order, looks each one up in the byte-keyed dictionary from
 * the constructor, skips unknown keys, and assembles the message from locals after the whole map
 * has been consumed. A field's index must agree across the key mapping, the encoded key array, the
 * write sequence and the switch cases.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class RewardItemMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.RewardItemMessage>
    {
        /// <summary>
        /// Maps key bytes to an index from 0 to 22; these indexes are the case labels in
        /// Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded key strings, headers included, that Serialize writes verbatim; entry i must
        /// be the key for index i, and both tables must keep the same length, 23 here.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public RewardItemMessageFormatter()
        {
            // A new field needs the next free index here, a key at the same position in the array
            // below, a local, a switch case, a write in Serialize and a higher header count.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary{{"deltaSoft", 0}, {"deltaHard", 1}, {"deltaRp", 2}, {"premiumDelta", 3}, {"chestId", 4}, {"numberInPack", 5}, {"value", 6}, {"deltaFestival", 7}, {"Shards", 8}, {"DeltaRoyalTokens", 9}, {"Buffs", 10}, {"itemType", 11}, {"hangarSlot", 12}, {"mechType", 13}, {"mechLevel", 14}, {"equipmentType", 15}, {"equipmentLevel", 16}, {"Rarity", 17}, {"mechRank", 18}, {"equipmentRank", 19}, {"ModuleType", 20}, {"ModuleLevel", 21}, {"ModuleRank", 22}};
            this.____stringByteKeys = new byte[][]{MessagePack.MessagePackBinary.GetEncodedStringBytes("deltaSoft"), MessagePack.MessagePackBinary.GetEncodedStringBytes("deltaHard"), MessagePack.MessagePackBinary.GetEncodedStringBytes("deltaRp"), MessagePack.MessagePackBinary.GetEncodedStringBytes("premiumDelta"), MessagePack.MessagePackBinary.GetEncodedStringBytes("chestId"), MessagePack.MessagePackBinary.GetEncodedStringBytes("numberInPack"), MessagePack.MessagePackBinary.GetEncodedStringBytes("value"), MessagePack.MessagePackBinary.GetEncodedStringBytes("deltaFestival"), MessagePack.MessagePackBinary.GetEncodedStringBytes("Shards"), MessagePack.MessagePackBinary.GetEncodedStringBytes("DeltaRoyalTokens"), MessagePack.MessagePackBinary.GetEncodedStringBytes("Buffs"), MessagePack.MessagePackBinary.GetEncodedStringBytes("itemType"), MessagePack.MessagePackBinary.GetEncodedStringBytes("hangarSlot"), MessagePack.MessagePackBinary.GetEncodedStringBytes("mechType"), MessagePack.MessagePackBinary.GetEncodedStringBytes("mechLevel"), MessagePack.MessagePackBinary.GetEncodedStringBytes("equipmentType"), MessagePack.MessagePackBinary.GetEncodedStringBytes("equipmentLevel"), MessagePack.MessagePackBinary.GetEncodedStringBytes("Rarity"), MessagePack.MessagePackBinary.GetEncodedStringBytes("mechRank"), MessagePack.MessagePackBinary.GetEncodedStringBytes("equipmentRank"), MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleType"), MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleLevel"), MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleRank")};
        }

        /// <summary>
        /// Writes the message at offset, possibly growing bytes through the ref parameter, and
        /// returns how many bytes it added.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.RewardItemMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // Null is written as one nil byte, not as an empty map.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // 23 is above the 15-entry limit of the one-byte fixmap header, so the general header
            // writer is used, which emits the map16 form: a marker byte followed by a two-byte
            // count. The literal must equal the number of key/value pairs written below.
            offset += MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 23);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // deltaSoft and premiumDelta are longs and use WriteInt64, while the other counters
            // use WriteInt32. Both pick the shortest integer encoding, so a delta of 50 or -1
            // takes one byte and 1000 takes three.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.deltaSoft);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.deltaHard);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.deltaRp);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.premiumDelta);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            // chestId and the other string fields go through the resolver's string formatter;
            // GetFormatterWithVerify throws if the resolver has no formatter for a type.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.chestId, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.numberInPack);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.value);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.deltaFestival);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            // Shards and Buffs share the IdWithLong type, so both use the same formatter, and each
            // is written as a nested value inside this map.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Serialize(ref bytes, offset, value.Shards, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.DeltaRoyalTokens);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[10]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Serialize(ref bytes, offset, value.Buffs, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[11]);
            // The enum goes through its own resolver formatter, so its wire form is set by the
            // resolver and not by this class.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Serialize(ref bytes, offset, value.itemType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[12]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hangarSlot);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[13]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.mechType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[14]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.mechLevel);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[15]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.equipmentType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[16]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.equipmentLevel);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[17]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Rarity, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[18]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.mechRank);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[19]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.equipmentRank);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[20]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ModuleType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[21]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ModuleLevel);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[22]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ModuleRank);
            // The returned count covers the header, all 23 keys and all values.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one map at offset, and readSize comes back as the total number of bytes consumed,
        /// so a caller parsing a larger structure can continue after it.
        /// </summary>
        public global::BattleMechs.Client.Message.RewardItemMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // This is one byte, the same nil that Serialize emits for a null message.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The entry count is read from the header, not fixed at 23, so a map that omits or
            // adds keys still parses.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // Defaults for keys absent from the data are 0 or 0L for numbers and null for strings
            // and the IdWithLong values.
            long ____deltaSoft = 0L;
            int ____deltaHard = 0;
            int ____deltaRp = 0;
            long ____premiumDelta = 0L;
            string ____chestId = null;
            int ____numberInPack = 0;
            int ____value = 0;
            int ____deltaFestival = 0;
            global::BattleMechs.Client.Message.IdWithLong ____shards = null;
            int ____deltaRoyalTokens = 0;
            global::BattleMechs.Client.Message.IdWithLong ____buffs = null;
            // A missing itemType is left as UpgradeType.MECH.
            global::BattleMechs.Client.Message.UpgradeType ____itemType = global::BattleMechs.Client.Message.UpgradeType.MECH;
            int ____hangarSlot = 0;
            string ____mechType = null;
            int ____mechLevel = 0;
            string ____equipmentType = null;
            int ____equipmentLevel = 0;
            string ____rarity = null;
            int ____mechRank = 0;
            int ____equipmentRank = 0;
            string ____moduleType = null;
            int ____moduleLevel = 0;
            int ____moduleRank = 0;
            
            // offset advances by readSize after each value, so every case below, and the
            // unknown-key path, must set readSize to exactly the byte size of the value it
            // handled. For example, a value of 1000 read by ReadInt32 sets readSize to 3, which
            // moves offset onto the next key.
            for (int i = 0; i < length; offset += readSize, i++)
            {
                // The key is looked up as raw bytes, without creating a string.
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Matching compares exact bytes, so a key that differs only in letter case, such
                // as "shards" for "Shards", counts as unknown and its value is dropped.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // ReadNextBlock returns the size of the whole next value, including nested
                    // maps or arrays, and continue still runs the loop increment with that size.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // A key repeated in the data is read each time, and the last value wins.
                switch (key)
                {
                    case 0:
                        // Each case uses the read method that matches the writer in Serialize:
                        // Int64 for deltaSoft and premiumDelta, and Int32 for the other numeric
                        // fields.
                        ____deltaSoft = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        ____deltaHard = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        ____deltaRp = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        ____premiumDelta = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 4:
                        ____chestId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        ____numberInPack = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        ____value = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        ____deltaFestival = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        // Both IdWithLong cases go through the same resolver formatter, which also
                        // reports readSize for the nested value.
                        ____shards = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 9:
                        ____deltaRoyalTokens = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 10:
                        ____buffs = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 11:
                        // The MECH default is replaced only when this key is present.
                        ____itemType = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 12:
                        ____hangarSlot = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 13:
                        ____mechType = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 14:
                        ____mechLevel = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 15:
                        ____equipmentType = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 16:
                        ____equipmentLevel = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 17:
                        ____rarity = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 18:
                        ____mechRank = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 19:
                        ____equipmentRank = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 20:
                        ____moduleType = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 21:
                        ____moduleLevel = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 22:
                        ____moduleRank = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        // Skips the value in the same way as an unknown key, keeping offset in
                        // step with the data.
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed from startOffset: the map header plus every key and value,
            // skipped ones included.
            readSize = offset - startOffset;
            // The object is created only after the loop ends, with each field set from its local
            // whether or not its key was seen.
            return new global::BattleMechs.Client.Message.RewardItemMessage
            {
                deltaSoft = ____deltaSoft,
                deltaHard = ____deltaHard,
                deltaRp = ____deltaRp,
                premiumDelta = ____premiumDelta,
                chestId = ____chestId,
                numberInPack = ____numberInPack,
                value = ____value,
                deltaFestival = ____deltaFestival,
                Shards = ____shards,
                DeltaRoyalTokens = ____deltaRoyalTokens,
                Buffs = ____buffs,
                itemType = ____itemType,
                hangarSlot = ____hangarSlot,
                mechType = ____mechType,
                mechLevel = ____mechLevel,
                equipmentType = ____equipmentType,
                equipmentLevel = ____equipmentLevel,
                Rarity = ____rarity,
                mechRank = ____mechRank,
                equipmentRank = ____equipmentRank,
                ModuleType = ____moduleType,
                ModuleLevel = ____moduleLevel,
                ModuleRank = ____moduleRank
            };
        }
    }
}
