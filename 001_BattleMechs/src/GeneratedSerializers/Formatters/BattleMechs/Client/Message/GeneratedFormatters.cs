/*
 * Converts three message types to and from MessagePack maps keyed by field-name strings:
 * UpgradeResponse, InboxMessage and ProposalItemInfoMessage. Each formatter builds two lookup
 * tables in its constructor. One is a key-to-index map used when reading, and the other holds
 * pre-encoded key strings used when writing. Serialize writes a map header, then each key followed
 * by its value in a fixed order, handing strings, enums, collections and nested messages to
 * formatters from the resolver. Deserialize reads keys in any order, fills locals, skips keys it
 * does not know, and only then builds the result object.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    /// <summary>
    /// Writes an UpgradeResponse as a 9-entry map and reads it back. Its two tables are indexed by
    /// the same numbers 0 to 8, so a key's number in ____keyMapping is also its slot in
    /// ____stringByteKeys and its case in the switch in Deserialize.
    /// </summary>
    public sealed class UpgradeResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.UpgradeResponse>
    {

        /// <summary>
        /// Maps the raw UTF-8 bytes of a key to its field number, so Deserialize can match a key
        /// without first decoding it to a string.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds each key already encoded as a MessagePack string, header byte included. Serialize
        /// copies these bytes directly instead of re-encoding the name on every call.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Fills both tables once per formatter instance; Serialize and Deserialize only read them
        /// afterwards.
        /// </summary>
        public UpgradeResponseFormatter()
        {
            // The numbers here must match the case labels in Deserialize and the order of
            // ____stringByteKeys. Renaming a key or adding a field means changing all three
            // together.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "type", 0 },
                { "itemId", 1 },
                { "nextLevel", 2 },
                { "displayLevel", 3 },
                { "upgradeTime", 4 },
                { "startTime", 5 },
                { "skipHardCost", 6 },
                { "nextRank", 7 },
                { "VideoAd", 8 }
            };

            // Entry order must follow the field numbers above. For example, "type" is a fixstr of
            // one header byte plus 4 text bytes, 5 bytes in all.
            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("type"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("itemId"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("nextLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("displayLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("upgradeTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("startTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("skipHardCost"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("nextRank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("VideoAd")
            };
        }

        /// <summary>
        /// Returns the number of bytes written at offset. bytes is passed by ref because the write
        /// helpers may swap in a larger array when the current one is too small, so callers must
        /// keep using the array they get back.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.UpgradeResponse value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message is written as a single nil byte and returns 1, which Deserialize
            // recognises as null.
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // Kept so the total written can be returned as a difference, however many bytes each
            // field took.
            var startOffset = offset;
            // The count 9 must equal the number of key/value pairs written below, or a reader will
            // take the wrong bytes as keys. A fixmap header is one byte holding a count of 0 to 15
            // (here 0x80 | 9).
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 9);
            // Each field is written as its pre-encoded key followed by its value, and offset
            // advances by the exact size each write reports.
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The enum goes through the resolver's formatter, so its wire form is whatever that
            // formatter chooses, not a fixed integer here.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Serialize(ref bytes, offset, value.type, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // Strings are also written through the resolver rather than inline, which lets a null
            // itemId be handled by the string formatter.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.itemId, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // Integer fields are written directly in the compact MessagePack form. For example,
            // nextLevel = 5 takes a single byte, while larger values take more.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.nextLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.displayLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.upgradeTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // startTime is the only 64-bit field in this message; Deserialize reads it back with
            // ReadInt64 to match.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.startTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.skipHardCost);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.nextRank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            // The nested message is written by its own formatter as the value of the last key, so
            // its bytes sit inside this map.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>().Serialize(ref bytes, offset, value.VideoAd, formatterResolver);
            // offset has moved past everything written, so the difference is this message's full
            // size.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one map starting at offset and reports the bytes consumed in readSize, so a caller
        /// can move on to the next value.
        /// </summary>
        public global::BattleMechs.Client.Message.UpgradeResponse Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker means the message was null when written; nil is one byte, hence
            // readSize = 1.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            // The map header gives the number of key/value pairs that follow, and the loop below
            // runs exactly that many times.
            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // If the input has no "type" key, type stays UpgradeType.MECH rather than the enum's
            // zero value.
            var __type__ = global::BattleMechs.Client.Message.UpgradeType.MECH;
            // Every other field keeps its type's default (null or 0) when its key is absent, so a
            // partial map still produces a message.
            var __itemId__ = default(string);
            var __nextLevel__ = default(int);
            var __displayLevel__ = default(int);
            var __upgradeTime__ = default(int);
            var __startTime__ = default(long);
            var __skipHardCost__ = default(int);
            var __nextRank__ = default(int);
            var __VideoAd__ = default(global::BattleMechs.Client.Message.VideoAdStateMessage);
            // Keys may arrive in any order. If a key appears twice, the later value overwrites the
            // earlier one in the local.
            for (int i = 0; i < length; i++)
            {
                // The key is read as a slice of the input buffer, and offset moves past it so that
                // offset now points at the value.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyHash;
                // A key with no entry in the mapping is not an error; its value is skipped below.
                if (!____keyMapping.TryGetValueSafe(stringKey, out keyHash))
                {
                    // ReadNextBlock measures the whole value, nested maps and arrays included, so
                    // skipping it keeps offset aligned with the next key.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    // Jumps past the switch so the skipped size is added like any other value.
                    goto NEXT_LOOP;
                }

                // Each case reads the value at offset and sets readSize to its length; the add at
                // NEXT_LOOP depends on that.
                switch (keyHash)
                {
                    case 0:
                        // Uses the same resolver formatter for UpgradeType that Serialize used, so
                        // the enum's wire form matches in both directions.
                        __type__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __itemId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __nextLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __displayLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __upgradeTime__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        // Read as 64-bit to match WriteInt64 in Serialize.
                        __startTime__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 6:
                        __skipHardCost__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        __nextRank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        // The nested message's formatter handles its own nil check, so a null
                        // VideoAd written by Serialize comes back as null.
                        __VideoAd__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // Any other number is skipped the same way as an unknown key, keeping the read
                    // position correct.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // Every path reaches this point with readSize set to the size of the value just
                // handled.
                NEXT_LOOP:
                offset += readSize;
            }

            // readSize is reused from this point as the output: the total consumed from the map
            // header to the last value.
            readSize = offset - startOffset;

            // The message is created only after all pairs are read, so a read that throws partway
            // leaves no half-filled object behind.
            var ____result = new global::BattleMechs.Client.Message.UpgradeResponse();
            ____result.type = __type__;
            ____result.itemId = __itemId__;
            ____result.nextLevel = __nextLevel__;
            ____result.displayLevel = __displayLevel__;
            ____result.upgradeTime = __upgradeTime__;
            ____result.startTime = __startTime__;
            ____result.skipHardCost = __skipHardCost__;
            ____result.nextRank = __nextRank__;
            ____result.VideoAd = __VideoAd__;

            // The result holds whatever values were read, plus defaults for any keys that were
            // missing.
            return ____result;
        }
    }

    /// <summary>
    /// Handles InboxMessage the same way as UpgradeResponse, but as a 10-entry map. Most of its
    /// values are strings, collections or nested messages, so all of them are written and read
    /// through the resolver.
    /// </summary>
    public sealed class InboxMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.InboxMessage>
    {

        /// <summary>
        /// Matches incoming key bytes to the field numbers 0 to 9 used by the switch in
        /// Deserialize.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded keys, indexed by the same numbers as the mapping.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public InboxMessageFormatter()
        {
            // Keys are case-sensitive byte matches, so "Params" with a capital letter differs from
            // "params". Any sender must use exactly these spellings.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "id", 0 },
                { "type", 1 },
                { "title", 2 },
                { "text", 3 },
                { "additionalButtons", 4 },
                { "Params", 5 },
                { "equipments", 6 },
                { "mechs", 7 },
                { "analyticBundle", 8 },
                { "completedQuests", 9 }
            };

            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("id"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("type"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("title"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("text"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("additionalButtons"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Params"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("equipments"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mechs"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")
            };
        }

        /// <summary>
        /// Writes ten pairs in key order; a null value is one nil byte, as for UpgradeResponse.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.InboxMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The header count 10 must match the ten pairs that follow and stay within the fixmap
            // limit of 15.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 10);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.type, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.title, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.text, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            // Collections go through the resolver, so their element formatting and null handling
            // come from that formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.additionalButtons, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // Params is a map of strings written inside this map; its own header and pairs are
            // produced by the dictionary formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Serialize(ref bytes, offset, value.Params, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithType>>().Serialize(ref bytes, offset, value.equipments, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.MechRewardMessage>>().Serialize(ref bytes, offset, value.mechs, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            // The nested analytics object is written by its own formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);
            // Returns the bytes written, counting from the header to the last value.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the map in the same way as for UpgradeResponse: keys in any order, unknown keys
        /// skipped, missing ones left at default.
        /// </summary>
        public global::BattleMechs.Client.Message.InboxMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Every field here is a reference type, so any key that is missing leaves that field
            // null on the result.
            var __id__ = default(string);
            var __type__ = default(string);
            var __title__ = default(string);
            var __text__ = default(string);
            var __additionalButtons__ = default(global::BattleMechs.Client.Message.Collection<string>);
            var __Params__ = default(global::System.Collections.Generic.Dictionary<string, string>);
            var __equipments__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithType>);
            var __mechs__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.MechRewardMessage>);
            var __analyticBundle__ = default(global::BattleMechs.Client.Message.AnalyticBundle);
            var __completedQuests__ = default(global::BattleMechs.Client.Message.Collection<string>);

            // Runs once per pair named by the header; a shorter or longer map is still read
            // correctly.
            for (int i = 0; i < length; i++)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyHash;
                // An unknown key leads to its value being skipped, so newer senders with extra
                // keys can still be read.
                if (!____keyMapping.TryGetValueSafe(stringKey, out keyHash))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    goto NEXT_LOOP;
                }

                switch (keyHash)
                {
                    case 0:
                        __id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __type__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __title__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __text__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __additionalButtons__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        // Uses the same dictionary formatter that Serialize used, so the nested
                        // map's layout matches.
                        __Params__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 6:
                        __equipments__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.IdWithType>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 7:
                        __mechs__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.MechRewardMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 8:
                        __analyticBundle__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 9:
                        __completedQuests__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // Unmatched numbers are skipped the same way as unknown keys.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // Adding readSize here moves offset to the next key after either a read or a skip.
                NEXT_LOOP:
                offset += readSize;
            }

            // Reports the full size of this map to the caller.
            readSize = offset - startOffset;

            // The result is filled from the locals only after the loop, as in the other
            // formatters.
            var ____result = new global::BattleMechs.Client.Message.InboxMessage();
            ____result.id = __id__;
            ____result.type = __type__;
            ____result.title = __title__;
            ____result.text = __text__;
            ____result.additionalButtons = __additionalButtons__;
            ____result.Params = __Params__;
            ____result.equipments = __equipments__;
            ____result.mechs = __mechs__;
            ____result.analyticBundle = __analyticBundle__;
            ____result.completedQuests = __completedQuests__;

            return ____result;
        }
    }

    /// <summary>
    /// Handles ProposalItemInfoMessage as a 12-entry map: an UpgradeType, four strings, and seven
    /// integers written directly.
    /// </summary>
    public sealed class ProposalItemInfoMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.ProposalItemInfoMessage>
    {

        /// <summary>
        /// Matches key bytes to field numbers 0 to 11, the case labels in Deserialize.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded keys in field-number order, copied directly by Serialize.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public ProposalItemInfoMessageFormatter()
        {
            // Names mix lower-case starts ("mechRank") with upper-case starts ("ModuleRank"), and
            // matching is exact, so these spellings are part of the wire format.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "itemType", 0 },
                { "hangarSlot", 1 },
                { "mechType", 2 },
                { "mechLevel", 3 },
                { "equipmentType", 4 },
                { "equipmentLevel", 5 },
                { "Rarity", 6 },
                { "mechRank", 7 },
                { "equipmentRank", 8 },
                { "ModuleType", 9 },
                { "ModuleLevel", 10 },
                { "ModuleRank", 11 }
            };

            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("itemType"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("hangarSlot"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mechType"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mechLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("equipmentType"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("equipmentLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Rarity"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mechRank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("equipmentRank"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleType"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ModuleRank")
            };
        }

        /// <summary>
        /// Writes twelve pairs; a null message becomes a single nil byte.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.ProposalItemInfoMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Twelve pairs leave room for only three more before the one-byte fixmap header, which
            // holds at most 15, can no longer hold the count.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 12);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // itemType has the same enum type as UpgradeResponse.type and is written by the same
            // resolver formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Serialize(ref bytes, offset, value.itemType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // Like the other integers in this message, hangarSlot is written directly in its
            // smallest MessagePack form.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.hangarSlot);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.mechType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.mechLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.equipmentType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.equipmentLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            // Rarity is a string, not an enum, so any text value passes through unchanged.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Rarity, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.mechRank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.equipmentRank);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ModuleType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[10]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ModuleLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[11]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ModuleRank);
            // Returns the total bytes written for all twelve pairs.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the map in the same key-driven way as the formatters above.
        /// </summary>
        public global::BattleMechs.Client.Message.ProposalItemInfoMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // If the input has no "itemType" key, itemType stays UpgradeType.MECH, the same
            // starting value UpgradeResponse uses.
            var __itemType__ = global::BattleMechs.Client.Message.UpgradeType.MECH;
            var __hangarSlot__ = default(int);
            var __mechType__ = default(string);
            var __mechLevel__ = default(int);
            var __equipmentType__ = default(string);
            var __equipmentLevel__ = default(int);
            var __Rarity__ = default(string);
            var __mechRank__ = default(int);
            var __equipmentRank__ = default(int);
            var __ModuleType__ = default(string);
            var __ModuleLevel__ = default(int);
            var __ModuleRank__ = default(int);

            // Runs once per pair named by the header; keys may come in any order.
            for (int i = 0; i < length; i++)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int keyHash;
                // An unknown key leads to its value being skipped so offset stays on a key
                // boundary.
                if (!____keyMapping.TryGetValueSafe(stringKey, out keyHash))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    goto NEXT_LOOP;
                }

                switch (keyHash)
                {
                    case 0:
                        // Read through the resolver's enum formatter to mirror Serialize.
                        __itemType__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.UpgradeType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        // Integers use ReadInt32, which accepts the compact forms written by
                        // WriteInt32.
                        __hangarSlot__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __mechType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __mechLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __equipmentType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        __equipmentLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        __Rarity__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 7:
                        __mechRank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        __equipmentRank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 9:
                        __ModuleType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        __ModuleLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 11:
                        __ModuleRank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        // Any number outside 0 to 11 is skipped the same way as an unknown key.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // offset advances by the size just read or skipped before the next key is read.
                NEXT_LOOP:
                offset += readSize;
            }

            // Total bytes consumed by this map, reported to the caller.
            readSize = offset - startOffset;

            // Built only after every pair is read; absent keys leave 0 or null, and itemType stays
            // MECH.
            var ____result = new global::BattleMechs.Client.Message.ProposalItemInfoMessage();
            ____result.itemType = __itemType__;
            ____result.hangarSlot = __hangarSlot__;
            ____result.mechType = __mechType__;
            ____result.mechLevel = __mechLevel__;
            ____result.equipmentType = __equipmentType__;
            ____result.equipmentLevel = __equipmentLevel__;
            ____result.Rarity = __Rarity__;
            ____result.mechRank = __mechRank__;
            ____result.equipmentRank = __equipmentRank__;
            ____result.ModuleType = __ModuleType__;
            ____result.ModuleLevel = __ModuleLevel__;
            ____result.ModuleRank = __ModuleRank__;

            // Returns the filled message; the input buffer is only read, never changed.
            return ____result;
        }
    }
}
