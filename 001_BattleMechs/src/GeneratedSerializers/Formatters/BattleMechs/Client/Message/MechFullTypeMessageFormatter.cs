/*
 * Converts MechFullTypeMessage objects to and from a MessagePack map keyed by the names of its 28
 * fields, and writes nil for a null object. Serialize writes every field on each call: integers,
 * booleans and the single long go directly through MessagePackBinary, while strings, lists,
 * collections and the AnalyticBundle go through formatters taken from the resolver. Deserialize
 * accepts the pairs in any order, ignores names it does not recognise, fills locals that start at
 * their defaults, and then builds the object in one initializer. The constructor's two tables, the
 * Serialize write order, the locals and the switch cases all rely on one shared index per field.
 */
using System.Collections.Generic;
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class MechFullTypeMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.MechFullTypeMessage>
    {

        /// <summary>
        /// Maps each field name, matched byte for byte against the encoded key, to its index from 0
        /// to 27. The match is exact, so "NextUpgradeRank" and "DefaultModules" must keep their
        /// capital letters to be recognised.
        /// </summary>
        private readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds the pre-encoded name for each index. Serialize writes entry i immediately before
        /// the value of the field with index i.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;

        public MechFullTypeMessageFormatter()
        {
            // The number paired with each name here is the case label in Deserialize that reads
            // that field. A new field needs an entry here and in the byte table, a higher header
            // count, a write in Serialize, a local, a case and a slot in the initializer.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "maxHealthPoints", 0 },
                { "DefaultModules", 1 },
                { "DefaultEquipmentList", 2 },
                { "level", 3 },
                { "hardPrice", 4 },
                { "softPrice", 5 },
                { "rpPrice", 6 },
                { "minPlayerLevel", 7 },
                { "matchmakingLevel", 8 },
                { "hardUpgradeCost", 9 },
                { "softUpgradeCost", 10 },
                { "rpUpgradeCost", 11 },
                { "hardFastUpgradeCost", 12 },
                { "upgradeTime", 13 },
                { "displayLevel", 14 },
                { "isPremium", 15 },
                { "inShop", 16 },
                { "sellSoftPrice", 17 },
                { "skin", 18 },
                { "fmPrice", 19 },
                { "leagueScore", 20 },
                { "influencePrice", 21 },
                { "shardPrice", 22 },
                { "rank", 23 },
                { "NextUpgradeRank", 24 },
                { "id", 25 },
                { "analyticBundle", 26 },
                { "completedQuests", 27 },
            };

            // Must list the names in the same order as the indexes above. Swapping two entries
            // would write one field's value under another field's name.
            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxHealthPoints"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("DefaultModules"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("DefaultEquipmentList"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("level"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("hardPrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("softPrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("rpPrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("minPlayerLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("matchmakingLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("hardUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("softUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("rpUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("hardFastUpgradeCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("upgradeTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("displayLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("isPremium"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("inShop"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("sellSoftPrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("skin"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("fmPrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("leagueScore"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("influencePrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("shardPrice"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("rank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("NextUpgradeRank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("id"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.MechFullTypeMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null message becomes a single nil byte, and no fields are written.
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // With 28 pairs the one-byte fixmap form (at most 15 entries) cannot be used, so
            // WriteMapHeader picks the map16 form: three bytes, a type byte plus a two-byte count.
            // The 28 must equal the number of pairs written below.
            offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 28);

            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // WriteInt32 picks the shortest integer form, so the size depends on the value. A
            // maxHealthPoints of 1000 takes three bytes (uint16 form), while a level of 3 takes
            // one byte.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxHealthPoints);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // Both item lists use the formatter the resolver returns for List<MechItemMessage>.
            // How a null list is encoded depends on that formatter. GetFormatterWithVerify throws
            // if the resolver has none.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>>().Serialize(ref bytes, offset, value.DefaultModules, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>>().Serialize(ref bytes, offset, value.DefaultEquipmentList, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.level);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.softPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rpPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.minPlayerLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.matchmakingLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.softUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rpUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardFastUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.upgradeTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.displayLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
            // Booleans always take one byte. isPremium, inShop and NextUpgradeRank are the three
            // boolean fields.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.isPremium);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.inShop);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);
            // sellSoftPrice is the only 64-bit field. It is written with WriteInt64 and read back
            // with ReadInt64, so a change to its type must change both calls.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.sellSoftPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[18]);
            // Strings go through the resolver's string formatter rather than a direct write. The
            // same applies to id below.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.skin, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[19]);
            // fmPrice and shardPrice both use the formatter the resolver provides for
            // Collection<IdWithLong>.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.fmPrice, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[20]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.leagueScore);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[21]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.influencePrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[22]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.shardPrice, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[23]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[24]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.NextUpgradeRank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[25]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[26]);
            // The nested AnalyticBundle is encoded by its own resolver-supplied formatter, inline
            // inside this map.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[27]);
            // completedQuests is the last pair. It brings the total to exactly 28, the count given
            // in the header.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);

            // Returns the size of the whole map, header included, counted from startOffset.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.MechFullTypeMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil is a single byte, so readSize is 1 and no object is built.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // ReadMapHeader accepts any map size form. The input may hold fewer or more than 28
            // pairs, and the loop runs once for each pair actually present.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Each local starts at its type's default (0, false or null). Any field whose name
            // does not appear in the input keeps that value in the finished object.
            int ____result_maxHealthPoints = default(int);
            global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage> ____result_DefaultModules = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>);
            global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage> ____result_DefaultEquipmentList = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>);
            int ____result_level = default(int);
            int ____result_hardPrice = default(int);
            int ____result_softPrice = default(int);
            int ____result_rpPrice = default(int);
            int ____result_minPlayerLevel = default(int);
            int ____result_matchmakingLevel = default(int);
            int ____result_hardUpgradeCost = default(int);
            int ____result_softUpgradeCost = default(int);
            int ____result_rpUpgradeCost = default(int);
            int ____result_hardFastUpgradeCost = default(int);
            int ____result_upgradeTime = default(int);
            int ____result_displayLevel = default(int);
            bool ____result_isPremium = default(bool);
            bool ____result_inShop = default(bool);
            long ____result_sellSoftPrice = default(long);
            string ____result_skin = default(string);
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong> ____result_fmPrice = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>);
            int ____result_leagueScore = default(int);
            int ____result_influencePrice = default(int);
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong> ____result_shardPrice = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>);
            int ____result_rank = default(int);
            bool ____result_NextUpgradeRank = default(bool);
            string ____result_id = default(string);
            global::BattleMechs.Client.Message.AnalyticBundle ____result_analyticBundle = default(global::BattleMechs.Client.Message.AnalyticBundle);
            global::BattleMechs.Client.Message.Collection<string> ____result_completedQuests = default(global::BattleMechs.Client.Message.Collection<string>);

            // Each pass reads one name/value pair. Every branch leaves readSize equal to the
            // length of the value it consumed, and the increment adds it to offset to reach the
            // next name.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // Each map key is read as a string segment. offset then moves past it to the
                // value.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // A name not in the table, such as a field from a newer writer, takes the skip
                // path instead of the switch.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // ReadNextBlock returns the size of the entire next value, nested maps and
                    // arrays included. continue then lets the increment skip it.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                // Each case reads its value with the same method or formatter type that Serialize
                // used for that index. If the name appears twice, the later value overwrites the
                // earlier one.
                switch (key)
                {
                    case 0:
                        // ReadInt32 sets readSize to however many bytes the integer used: one for
                        // a fixint, three for a uint16 form.
                        ____result_maxHealthPoints = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        // DefaultModules and DefaultEquipmentList both go through the resolver's
                        // formatter for List<MechItemMessage>.
                        ____result_DefaultModules = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        ____result_DefaultEquipmentList = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        ____result_level = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        ____result_hardPrice = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        ____result_softPrice = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        ____result_rpPrice = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        ____result_minPlayerLevel = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        ____result_matchmakingLevel = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 9:
                        ____result_hardUpgradeCost = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 10:
                        ____result_softUpgradeCost = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 11:
                        ____result_rpUpgradeCost = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 12:
                        ____result_hardFastUpgradeCost = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 13:
                        ____result_upgradeTime = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 14:
                        ____result_displayLevel = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 15:
                        // Booleans read back as one byte each.
                        ____result_isPremium = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 16:
                        ____result_inShop = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 17:
                        // The long value is read with ReadInt64, matching the WriteInt64 used in
                        // Serialize.
                        ____result_sellSoftPrice = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 18:
                        // skin is read through the resolver's string formatter, the same formatter
                        // type Serialize used.
                        ____result_skin = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 19:
                        // fmPrice and shardPrice use the same Collection<IdWithLong> formatter
                        // type as Serialize.
                        ____result_fmPrice = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 20:
                        ____result_leagueScore = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 21:
                        ____result_influencePrice = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 22:
                        ____result_shardPrice = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 23:
                        ____result_rank = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 24:
                        ____result_NextUpgradeRank = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 25:
                        ____result_id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 26:
                        // The nested AnalyticBundle is read in place; readSize covers its whole
                        // encoded length.
                        ____result_analyticBundle = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 27:
                        // completedQuests goes through the resolver's Collection<string>
                        // formatter.
                        ____result_completedQuests = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports the total bytes consumed from the map header onward, so the caller can step
            // past this message.
            readSize = offset - startOffset;
            // The initializer assigns all 28 members, including those whose names were absent. Any
            // starting value the constructor might give a member is replaced by the local's
            // default in that case.
            return new global::BattleMechs.Client.Message.MechFullTypeMessage() { maxHealthPoints = ____result_maxHealthPoints, DefaultModules = ____result_DefaultModules, DefaultEquipmentList = ____result_DefaultEquipmentList, level = ____result_level, hardPrice = ____result_hardPrice, softPrice = ____result_softPrice, rpPrice = ____result_rpPrice, minPlayerLevel = ____result_minPlayerLevel, matchmakingLevel = ____result_matchmakingLevel, hardUpgradeCost = ____result_hardUpgradeCost, softUpgradeCost = ____result_softUpgradeCost, rpUpgradeCost = ____result_rpUpgradeCost, hardFastUpgradeCost = ____result_hardFastUpgradeCost, upgradeTime = ____result_upgradeTime, displayLevel = ____result_displayLevel, isPremium = ____result_isPremium, inShop = ____result_inShop, sellSoftPrice = ____result_sellSoftPrice, skin = ____result_skin, fmPrice = ____result_fmPrice, leagueScore = ____result_leagueScore, influencePrice = ____result_influencePrice, shardPrice = ____result_shardPrice, rank = ____result_rank, NextUpgradeRank = ____result_NextUpgradeRank, id = ____result_id, analyticBundle = ____result_analyticBundle, completedQuests = ____result_completedQuests };
        }
    }
}
