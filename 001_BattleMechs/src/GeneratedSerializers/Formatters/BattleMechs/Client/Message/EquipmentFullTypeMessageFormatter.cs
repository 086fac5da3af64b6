/*
 * Converts EquipmentFullTypeMessage objects to and from MessagePack maps keyed by member-name
 * strings. The constructor builds two parallel tables once. One is a byte-level dictionary from
 * name to index, used for reading; the other holds the same names pre-encoded as MessagePack
 * strings, used for writing. Serialize emits all 29 members in index order, each as a pre-encoded
 * key followed by its value from a primitive writer or a resolver-supplied formatter. Deserialize
 * accepts pairs in any order, routes each known key by index into a local, skips unknown keys, and
 * builds the message only after the whole map is read.
 */
using System;
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    /// <summary>
    /// Both tables are filled in the constructor and only read afterwards, so one instance can be
    /// reused for every message of this type.
    /// </summary>
    public sealed class EquipmentFullTypeMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.EquipmentFullTypeMessage>
    {
        /// <summary>
        /// Maps each key name, compared as UTF-8 bytes, to an index from 0 to 28. Deserialize
        /// switches on that index, so each number here must match its case label and its position
        /// in ____stringByteKeys.
        /// </summary>
        private readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds each key already encoded as a complete MessagePack string, header included, so
        /// Serialize can copy it with WriteRaw instead of encoding the name on every call. Position
        /// i must hold the name that ____keyMapping assigns to index i.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;

        public EquipmentFullTypeMessageFormatter()
        {
            // Adding or renaming a member means changing this table, ____stringByteKeys, the map
            // size in Serialize, the write sequence and the switch in Deserialize together. A name
            // written but missing here is skipped on read; a name here but not written is never
            // sent.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ImpactType", 0 },
                { "TagsList", 1 },
                { "ParamsInShopPreview", 2 },
                { "ParamsInShopExpanded", 3 },
                { "level", 4 },
                { "hardPrice", 5 },
                { "softPrice", 6 },
                { "rpPrice", 7 },
                { "minPlayerLevel", 8 },
                { "matchmakingLevel", 9 },
                { "hardUpgradeCost", 10 },
                { "softUpgradeCost", 11 },
                { "rpUpgradeCost", 12 },
                { "hardFastUpgradeCost", 13 },
                { "upgradeTime", 14 },
                { "displayLevel", 15 },
                { "isPremium", 16 },
                { "inShop", 17 },
                { "sellSoftPrice", 18 },
                { "skin", 19 },
                { "fmPrice", 20 },
                { "leagueScore", 21 },
                { "influencePrice", 22 },
                { "shardPrice", 23 },
                { "rank", 24 },
                { "NextUpgradeRank", 25 },
                { "id", 26 },
                { "analyticBundle", 27 },
                { "completedQuests", 28 },
            };

            // Encoding happens once per formatter instance. For example, "level" becomes a 6-byte
            // fixstr, one header byte plus five UTF-8 bytes, and that exact sequence is copied
            // into every serialized message.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ImpactType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("TagsList"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ParamsInShopPreview"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ParamsInShopExpanded"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("level"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("hardPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("softPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("rpPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("minPlayerLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("matchmakingLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("hardUpgradeCost"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("softUpgradeCost"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("rpUpgradeCost"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("hardFastUpgradeCost"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("upgradeTime"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("displayLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("isPremium"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("inShop"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("sellSoftPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("skin"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("fmPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("leagueScore"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("influencePrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("shardPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("rank"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("NextUpgradeRank"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("id"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests"),
            };
        }

        /// <summary>
        /// Writes value at offset in bytes and returns the number of bytes written, which callers
        /// add to their own offset. bytes is passed by reference because the MessagePackBinary
        /// writers may replace it with a larger array when it runs out of room.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.EquipmentFullTypeMessage value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null message becomes a single nil byte rather than an empty map, and
                // Deserialize turns that byte back into null.
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // Kept so the return value covers the header and every key and value written after it.
            var startOffset = offset;
            // The count is fixed at 29 and must equal the number of key/value pairs written below;
            // otherwise a reader would stop early or run into the next object. Since 29 exceeds
            // 15, this header takes the 3-byte map16 form rather than a one-byte fixmap.
            offset += MessagePackBinary.WriteMapHeader(ref bytes, offset, 29);
            // Each entry is the pre-encoded key copied verbatim, then its value. Every call
            // returns its byte count, which advances offset so the next write starts right after
            // it.
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // ImpactType is written as a plain int32. Deserialize uses ReadInt32 for index 0, so
            // changing its type means changing both sides.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.ImpactType);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // Lists, strings and nested message types are written by formatters looked up from the
            // resolver on each call. GetFormatterWithVerify throws if the resolver has no
            // formatter for the type, and how a null member is encoded is left to that formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.String>>().Serialize(ref bytes, offset, value.TagsList, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>>().Serialize(ref bytes, offset, value.ParamsInShopPreview, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>>().Serialize(ref bytes, offset, value.ParamsInShopExpanded, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // WriteInt32 picks the smallest MessagePack encoding for the value, so entry sizes
            // vary: with level equal to 7, this entry takes 6 key bytes plus 1 value byte, 7 in
            // total, while 70000 would need 5 value bytes.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.level);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.hardPrice);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.softPrice);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.rpPrice);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.minPlayerLevel);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.matchmakingLevel);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.hardUpgradeCost);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.softUpgradeCost);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.rpUpgradeCost);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.hardFastUpgradeCost);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.upgradeTime);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.displayLevel);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);
            // Each boolean value takes a single byte, true or false, with no length prefix.
            offset += MessagePackBinary.WriteBoolean(ref bytes, offset, value.isPremium);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);
            offset += MessagePackBinary.WriteBoolean(ref bytes, offset, value.inShop);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[18]);
            // sellSoftPrice is the only 64-bit member. It is written with WriteInt64 and read back
            // with ReadInt64, so values beyond the int32 range survive the round trip.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.sellSoftPrice);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[19]);
            // skin and id are strings, and both go through the resolver's string formatter rather
            // than a primitive writer.
            offset += formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref bytes, offset, value.skin, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[20]);
            // fmPrice and shardPrice share the same collection type and so the same resolved
            // formatter, but they remain separate entries under different keys.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.fmPrice, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[21]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.leagueScore);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[22]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.influencePrice);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[23]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.shardPrice, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[24]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.rank);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[25]);
            // NextUpgradeRank is encoded as a boolean, matching ReadBoolean for index 25 in
            // Deserialize.
            offset += MessagePackBinary.WriteBoolean(ref bytes, offset, value.NextUpgradeRank);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[26]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[27]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[28]);
            // completedQuests is the last of the 29 entries, so any entry appended after it must
            // also raise the count in the map header.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::System.String>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);
            // Subtracting the starting offset gives the total size of header, keys and values
            // written by this call.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one message starting at offset and reports through readSize how many bytes it
        /// consumed, so a caller can continue with whatever follows in the buffer.
        /// </summary>
        public global::BattleMechs.Client.Message.EquipmentFullTypeMessage Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker at offset means a null message was serialized. Exactly one byte is
            // consumed, and null is returned without reading further.
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            // Kept so the final readSize can cover the whole map rather than just the last value
            // read.
            var startOffset = offset;
            // length is the number of pairs declared in the input, not necessarily 29. It is
            // smaller when members are omitted and larger when the map carries keys this formatter
            // does not know.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Every member starts at its type's default: 0 for numbers, false for booleans, null
            // for reference types. A key that never appears in the input leaves that default in
            // the result.
            var __ImpactType__ = default(int);
            var __TagsList__ = default(global::System.Collections.Generic.List<global::System.String>);
            var __ParamsInShopPreview__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>);
            var __ParamsInShopExpanded__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>);
            var __level__ = default(int);
            var __hardPrice__ = default(int);
            var __softPrice__ = default(int);
            var __rpPrice__ = default(int);
            var __minPlayerLevel__ = default(int);
            var __matchmakingLevel__ = default(int);
            var __hardUpgradeCost__ = default(int);
            var __softUpgradeCost__ = default(int);
            var __rpUpgradeCost__ = default(int);
            var __hardFastUpgradeCost__ = default(int);
            var __upgradeTime__ = default(int);
            var __displayLevel__ = default(int);
            var __isPremium__ = default(bool);
            var __inShop__ = default(bool);
            var __sellSoftPrice__ = default(long);
            var __skin__ = default(global::System.String);
            var __fmPrice__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>);
            var __leagueScore__ = default(int);
            var __influencePrice__ = default(int);
            var __shardPrice__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>);
            var __rank__ = default(int);
            var __NextUpgradeRank__ = default(bool);
            var __id__ = default(global::System.String);
            var __analyticBundle__ = default(global::BattleMechs.Client.Message.AnalyticBundle);
            var __completedQuests__ = default(global::BattleMechs.Client.Message.Collection<global::System.String>);

            // The loop's increment adds readSize after each pair, so every branch must leave
            // readSize set to the size of the value it just consumed. The key's own size has
            // already been added inside the body.
            for (int i = 0; i < length; offset += readSize, i++)
            {
                // The key is read as a segment of the input bytes rather than as a new string, and
                // it is looked up by those bytes directly.
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyName;
                // Keys not in the table, including names that differ only in letter case, are not
                // errors. Their values are skipped so that extra fields in the map do not break
                // reading.
                if (!____keyMapping.TryGetValueSafe(stringKey, out keyName))
                {
                    // ReadNextBlock returns the size of the whole next value without decoding it,
                    // nested maps and arrays included. Storing that size in readSize lets the loop
                    // increment step past the value.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                // The index picks the reader for the value's type. If the same key appears twice,
                // the later value overwrites the earlier one in its local.
                switch (keyName)
                {
                    case 0:
                        // Each case reads the value at offset and writes its size into readSize
                        // through the out parameter; continue then moves on to the loop increment.
                        __ImpactType__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 1:
                        // The list formatter is resolved again for each occurrence of the key, the
                        // same way Serialize resolves it.
                        __TagsList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.String>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 2:
                        __ParamsInShopPreview__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 3:
                        __ParamsInShopExpanded__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 4:
                        __level__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 5:
                        __hardPrice__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 6:
                        __softPrice__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 7:
                        __rpPrice__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 8:
                        __minPlayerLevel__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 9:
                        __matchmakingLevel__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 10:
                        __hardUpgradeCost__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 11:
                        __softUpgradeCost__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 12:
                        __rpUpgradeCost__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 13:
                        __hardFastUpgradeCost__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 14:
                        __upgradeTime__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 15:
                        __displayLevel__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 16:
                        __isPremium__ = MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        continue;
                    case 17:
                        __inShop__ = MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        continue;
                    case 18:
                        // Read as 64-bit to match WriteInt64 in Serialize. The other integer
                        // members are read with ReadInt32.
                        __sellSoftPrice__ = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        continue;
                    case 19:
                        // Strings come through the resolver's string formatter, matching how
                        // Serialize wrote skin and id.
                        __skin__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 20:
                        __fmPrice__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 21:
                        __leagueScore__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 22:
                        __influencePrice__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 23:
                        __shardPrice__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 24:
                        __rank__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 25:
                        __NextUpgradeRank__ = MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        continue;
                    case 26:
                        __id__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 27:
                        // The nested AnalyticBundle is decoded entirely by its own resolved
                        // formatter, which reports its size through readSize like the primitive
                        // readers.
                        __analyticBundle__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 28:
                        __completedQuests__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::System.String>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    default:
                        // All 29 indices have their own case, so this branch runs only if
                        // ____keyMapping holds an index without a case. It skips the value the
                        // same way as an unknown key.
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }

            // After the loop, offset sits just past the last value, so this difference is the full
            // size of the map including its header. It replaces the partial readSize left by the
            // last read.
            readSize = offset - startOffset;

            // The message is created only after all pairs are read and then filled member by
            // member. Any value its constructor sets is overwritten, even by a default when the
            // key was missing.
            var ____result = new global::BattleMechs.Client.Message.EquipmentFullTypeMessage();
            ____result.ImpactType = __ImpactType__;
            ____result.TagsList = __TagsList__;
            ____result.ParamsInShopPreview = __ParamsInShopPreview__;
            ____result.ParamsInShopExpanded = __ParamsInShopExpanded__;
            ____result.level = __level__;
            ____result.hardPrice = __hardPrice__;
            ____result.softPrice = __softPrice__;
            ____result.rpPrice = __rpPrice__;
            ____result.minPlayerLevel = __minPlayerLevel__;
            ____result.matchmakingLevel = __matchmakingLevel__;
            ____result.hardUpgradeCost = __hardUpgradeCost__;
            ____result.softUpgradeCost = __softUpgradeCost__;
            ____result.rpUpgradeCost = __rpUpgradeCost__;
            ____result.hardFastUpgradeCost = __hardFastUpgradeCost__;
            ____result.upgradeTime = __upgradeTime__;
            ____result.displayLevel = __displayLevel__;
            ____result.isPremium = __isPremium__;
            ____result.inShop = __inShop__;
            ____result.sellSoftPrice = __sellSoftPrice__;
            ____result.skin = __skin__;
            ____result.fmPrice = __fmPrice__;
            ____result.leagueScore = __leagueScore__;
            ____result.influencePrice = __influencePrice__;
            ____result.shardPrice = __shardPrice__;
            ____result.rank = __rank__;
            ____result.NextUpgradeRank = __NextUpgradeRank__;
            ____result.id = __id__;
            ____result.analyticBundle = __analyticBundle__;
            ____result.completedQuests = __completedQuests__;
            // The lists and nested objects returned by their formatters are assigned as they are;
            // this method makes no further copies of them.
            return ____result;
        }
    }
}
