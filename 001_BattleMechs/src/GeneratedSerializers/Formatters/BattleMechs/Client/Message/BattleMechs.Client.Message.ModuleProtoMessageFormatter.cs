/*
 * Converts ModuleProtoMessage objects to and from MessagePack maps keyed by field-name strings, so
 * each of the 30 values travels with its name rather than a position. The constructor builds two
 * parallel tables from one ordered name list: a lookup from raw name bytes to an index, used for
 * reading, and pre-encoded names, copied out when writing. Serialize emits the pairs in that fixed
 * order, handing strings, collections and nested messages to formatters from the resolver.
 * Deserialize accepts pairs in any order, keeps each value in a local and builds the object once
 * the whole map is consumed.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    using MessagePack;

    /// <summary>
    /// Keeps no per-call state: both fields are filled once in the constructor and only read by
    /// Serialize and Deserialize, so one instance can serve any number of messages.
    /// </summary>
    public sealed class ModuleProtoMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.ModuleProtoMessage>
    {
        /// <summary>
        /// Maps the raw UTF-8 bytes of a field name to its index 0 to 29; only Deserialize uses it.
        /// Matching is byte-exact, so a key such as "Level" does not find "level" and is skipped as
        /// unknown.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds each field name in its full MessagePack string encoding (header byte plus UTF-8
        /// bytes), so Serialize can copy it with WriteRaw instead of encoding it on every call. For
        /// example, "id" is stored as 3 bytes: one short-string header byte and two characters.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public ModuleProtoMessageFormatter()
        {
            // Each number here is also a case label in Deserialize's switch and an index into
            // ____stringByteKeys. Adding a field means a new entry here, a new encoded name, a new
            // pair in Serialize, a higher map header count and a new case.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "SlotType", 0 },
                { "EnabledOnlyFor", 1 },
                { "DisabledFor", 2 },
                { "StatsList", 3 },
                { "TagsList", 4 },
                { "level", 5 },
                { "hardPrice", 6 },
                { "softPrice", 7 },
                { "rpPrice", 8 },
                { "minPlayerLevel", 9 },
                { "matchmakingLevel", 10 },
                { "hardUpgradeCost", 11 },
                { "softUpgradeCost", 12 },
                { "rpUpgradeCost", 13 },
                { "hardFastUpgradeCost", 14 },
                { "upgradeTime", 15 },
                { "displayLevel", 16 },
                { "isPremium", 17 },
                { "inShop", 18 },
                { "sellSoftPrice", 19 },
                { "skin", 20 },
                { "fmPrice", 21 },
                { "leagueScore", 22 },
                { "influencePrice", 23 },
                { "shardPrice", 24 },
                { "rank", 25 },
                { "NextUpgradeRank", 26 },
                { "id", 27 },
                { "analyticBundle", 28 },
                { "completedQuests", 29 }
            };

            // Must list the names in the same order as the indices above, because Serialize picks
            // entries by index; reordering only this array would write each value under another
            // field's name.
            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("SlotType"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("EnabledOnlyFor"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("DisabledFor"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("StatsList"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("TagsList"),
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
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")
            };
        }

        /// <summary>
        /// Writes the map starting at offset and returns the number of bytes written. The
        /// MessagePackBinary write calls grow the buffer when it runs short, which is why bytes is
        /// passed by ref; callers must use the array they get back, not the one they passed in.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.ModuleProtoMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message becomes the single-byte nil marker, which is exactly what the IsNil
            // branch of Deserialize turns back into null.
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            // Kept so the return value can be computed as the distance moved, whatever sizes the
            // individual pairs turned out to be.
            var startOffset = offset;
            // The count 30 must equal the number of name/value pairs written below; if they
            // differ, a reader takes the wrong number of pairs and misreads everything after this
            // map. Because 30 is more than a short map header can hold (15), this header takes 3
            // bytes.
            offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 30);

            // Every pair follows the same two steps: copy the pre-encoded name, then write the
            // value, each call returning its byte count to add to offset.
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Strings go through the resolver's string formatter, so a null SlotType is written as
            // nil rather than skipped and the pair count stays 30.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.SlotType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // GetFormatterWithVerify throws if the resolver has no formatter for the requested
            // type, so every collection and nested type used here must be registered with whatever
            // resolver the caller passes.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.EnabledOnlyFor, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.DisabledFor, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // StatsList is a plain List rather than the Collection type the other list fields use,
            // so it needs a formatter for that List type.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>>().Serialize(ref bytes, offset, value.StatsList, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.TagsList, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            // WriteInt32 picks the shortest integer encoding for the value. For example, level = 7
            // takes one byte, so with its 6-byte encoded name the whole "level" pair costs 7
            // bytes, while a value such as 100000 would take 5.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.level);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.softPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rpPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.minPlayerLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.matchmakingLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.softUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rpUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hardFastUpgradeCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.upgradeTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.displayLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);
            // Booleans always take exactly one byte, so this and the other bool pairs cost the
            // name length plus one.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.isPremium);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[18]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.inShop);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[19]);
            // sellSoftPrice is the only 64-bit integer field; case 19 in Deserialize reads it with
            // ReadInt64, and the two must change together if its type changes.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.sellSoftPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[20]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.skin, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[21]);
            // fmPrice and shardPrice share the same collection type, so they resolve the same
            // formatter and are written in the same shape.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.fmPrice, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[22]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.leagueScore);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[23]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.influencePrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[24]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.shardPrice, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[25]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.rank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[26]);
            // NextUpgradeRank is written as a boolean, and case 26 reads it with ReadBoolean to
            // match.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.NextUpgradeRank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[27]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[28]);
            // The nested AnalyticBundle is written entirely by its own formatter, which decides
            // how a null bundle is encoded.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[29]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);
            // Returns bytes written, not the new offset. For example, a call starting at offset 10
            // that ends at 310 returns 300, and the caller adds that to its own offset.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one message starting at offset and sets readSize to the total bytes consumed, from
        /// the map header through the last value, so a caller can continue right after it.
        /// </summary>
        public global::BattleMechs.Client.Message.ModuleProtoMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil yields null with readSize 1, because the nil marker is one byte; a map is
            // expected otherwise.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the number of pairs the sender wrote, not 30; here readSize is only the
            // size of the header itself.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Every local starts at its type's default, so a field absent from the map ends up
            // null, 0 or false in the result; a map with fewer pairs than Serialize writes still
            // decodes.
            var __SlotType__ = default(string);
            var __EnabledOnlyFor__ = default(global::BattleMechs.Client.Message.Collection<string>);
            var __DisabledFor__ = default(global::BattleMechs.Client.Message.Collection<string>);
            var __StatsList__ = default(System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>);
            var __TagsList__ = default(global::BattleMechs.Client.Message.Collection<string>);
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
            var __skin__ = default(string);
            var __fmPrice__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>);
            var __leagueScore__ = default(int);
            var __influencePrice__ = default(int);
            var __shardPrice__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>);
            var __rank__ = default(int);
            var __NextUpgradeRank__ = default(bool);
            var __id__ = default(string);
            var __analyticBundle__ = default(global::BattleMechs.Client.Message.AnalyticBundle);
            var __completedQuests__ = default(global::BattleMechs.Client.Message.Collection<string>);

            // Runs once per pair in the order received, so field order on the wire does not
            // matter. If a name appears twice, the later value overwrites the earlier one.
            for (int i = 0; i < length; i++)
            {
                // Reads the key as a byte segment inside the buffer, without creating a string,
                // and sets readSize to the key's encoded length so offset lands on the value.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // A name not in the mapping is not an error: its value is skipped so extra fields
                // from a different sender do not stop decoding.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // ReadNextBlock returns the byte length of the whole next value, including any
                    // nested arrays or maps, so a complex unknown value is skipped in one step.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    // Each case reads the value at offset and sets readSize to that value's size;
                    // the shared offset update after the switch relies on every branch setting it.
                    switch (key)
                    {
                        case 0:
                            // The string formatter returns null for a nil value, so a sender that
                            // wrote a null SlotType gets null back here.
                            __SlotType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            __EnabledOnlyFor__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            __DisabledFor__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 3:
                            __StatsList__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 4:
                            __TagsList__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 5:
                            // ReadInt32 accepts any of the compact integer forms WriteInt32 can
                            // produce; for the 7-byte "level" pair above, the value 7 is read with
                            // readSize 1.
                            __level__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 6:
                            __hardPrice__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 7:
                            __softPrice__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 8:
                            __rpPrice__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 9:
                            __minPlayerLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 10:
                            __matchmakingLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 11:
                            __hardUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 12:
                            __softUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 13:
                            __rpUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 14:
                            __hardFastUpgradeCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 15:
                            __upgradeTime__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 16:
                            __displayLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 17:
                            // ReadBoolean expects a boolean marker here, matching the WriteBoolean
                            // calls in Serialize.
                            __isPremium__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        case 18:
                            __inShop__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        case 19:
                            // Must read 64 bits to match WriteInt64 in Serialize; reading this
                            // field as a 32-bit value would not fit every number a sender can
                            // write.
                            __sellSoftPrice__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                            break;
                        case 20:
                            __skin__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 21:
                            __fmPrice__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 22:
                            __leagueScore__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 23:
                            __influencePrice__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 24:
                            __shardPrice__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 25:
                            __rank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 26:
                            __NextUpgradeRank__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        case 27:
                            __id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 28:
                            // Parsing of the nested bundle is left to its formatter, which reports
                            // through readSize how many bytes it consumed.
                            __analyticBundle__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 29:
                            __completedQuests__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Moves past whichever value was just read or skipped, so the next loop pass
                // starts at the following key.
                offset += readSize;
            }

            // Total consumed. For example, a 2-pair map of "level" = 7 and an unknown 2-character
            // key with value 1 gives 1 header byte + 6 + 1 + 3 + 1 = 12, and the result has level
            // 7 with every other field at its default.
            readSize = offset - startOffset;

            // The object is created only after the whole map is read, so its type needs a
            // parameterless constructor and settable members for every one of the 30 names
            // assigned below.
            var ____result = new global::BattleMechs.Client.Message.ModuleProtoMessage()
            {
                SlotType = __SlotType__,
                EnabledOnlyFor = __EnabledOnlyFor__,
                DisabledFor = __DisabledFor__,
                StatsList = __StatsList__,
                TagsList = __TagsList__,
                level = __level__,
                hardPrice = __hardPrice__,
                softPrice = __softPrice__,
                rpPrice = __rpPrice__,
                minPlayerLevel = __minPlayerLevel__,
                matchmakingLevel = __matchmakingLevel__,
                hardUpgradeCost = __hardUpgradeCost__,
                softUpgradeCost = __softUpgradeCost__,
                rpUpgradeCost = __rpUpgradeCost__,
                hardFastUpgradeCost = __hardFastUpgradeCost__,
                upgradeTime = __upgradeTime__,
                displayLevel = __displayLevel__,
                isPremium = __isPremium__,
                inShop = __inShop__,
                sellSoftPrice = __sellSoftPrice__,
                skin = __skin__,
                fmPrice = __fmPrice__,
                leagueScore = __leagueScore__,
                influencePrice = __influencePrice__,
                shardPrice = __shardPrice__,
                rank = __rank__,
                NextUpgradeRank = __NextUpgradeRank__,
                id = __id__,
                analyticBundle = __analyticBundle__,
                completedQuests = __completedQuests__
            };
            // Nothing else keeps or shares the returned object; any unset field keeps the default
            // chosen before the loop.
            return ____result;
        }
    }
}
