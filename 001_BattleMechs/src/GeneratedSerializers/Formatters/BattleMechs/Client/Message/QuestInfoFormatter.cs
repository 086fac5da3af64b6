/*
 * Converts QuestInfo objects to and from MessagePack maps keyed by field name, covering 26 entries
 * of strings, integers, a boolean, a nullable boolean and nested collections or objects. The
 * constructor builds two parallel tables from one list of key names: an index lookup for reading
 * and pre-encoded key bytes for writing. Index i must name the same field in both tables and in
 * case i of Deserialize. Serialize always emits every field in index order. Deserialize accepts
 * keys in any order, skips names it does not know and leaves absent fields as the QuestInfo
 * constructor set them.
 */
using System;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    /// <summary>
    /// Its only state is the two key tables, which are built once in the constructor and never
    /// changed afterwards, so one instance serves every Serialize and Deserialize call.
    /// </summary>
    public sealed class QuestInfoFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.QuestInfo>

    {

        /// <summary>
        /// Maps the UTF-8 bytes of a key read from the stream to the field index 0–25 that the
        /// switch in Deserialize uses. Lookups match bytes exactly, so a key that differs only in
        /// letter case, such as "rewards" against "Rewards", counts as unknown.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;

        /// <summary>
        /// Each entry is a complete MessagePack string, a header followed by the UTF-8 bytes, so
        /// Serialize can copy it straight into the output. For example, "id" is stored as three
        /// bytes: a one-byte fixstr header and the two characters.
        /// </summary>
        readonly byte[][] ____stringByteKeys;


        public QuestInfoFormatter()

        {

            // These indices are the contract between both tables and both methods. Adding a field
            // means appending the same name here and in the byte-key array below, adding a write
            // step and raising the map count in Serialize, and adding a case in Deserialize.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()

            {

                { "id", 0 }

                , { "name", 1 }

                , { "description", 2 }

                , { "Rewards", 3 }

                , { "modificationMillis", 4 }

                , { "createTime", 5 }

                , { "start", 6 }

                , { "lastDelta", 7 }

                , { "current", 8 }

                , { "target", 9 }

                , { "sortWeight", 10 }

                , { "skipPrice", 11 }

                , { "highlights", 12 }

                , { "counted", 13 }

                , { "labels", 14 }

                , { "link", 15 }

                , { "nameKey", 16 }

                , { "descriptionKey", 17 }

                , { "happeningId", 18 }

                , { "firstReadTime", 19 }

                , { "duration", 20 }

                , { "tab", 21 }

                , { "adAvailable", 22 }

                , { "StyleType", 23 }

                , { "analyticBundle", 24 }

                , { "completedQuests", 25 }

            }

;

            // Must list the same names in the same order as the mapping above, because Serialize
            // picks key bytes by the same index that the switch in Deserialize uses.
            this.____stringByteKeys = new byte[][]

            {

                MessagePack.MessagePackBinary.GetEncodedStringBytes("id")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("name")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("description")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("Rewards")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("modificationMillis")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("createTime")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("start")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("lastDelta")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("current")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("target")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("sortWeight")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("skipPrice")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("highlights")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("counted")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("labels")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("link")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("nameKey")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("descriptionKey")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("happeningId")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("firstReadTime")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("duration")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("tab")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("adAvailable")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("StyleType")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")

            }

;

        }


        /// <summary>
        /// Writes value at offset into bytes and returns the number of bytes written. The write
        /// helpers may replace bytes with a larger array through the ref parameter. Each step adds
        /// its own byte count to offset, so the next write starts right after it.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.QuestInfo value, MessagePack.IFormatterResolver formatterResolver)

        {

            // A null QuestInfo becomes a single nil byte and the method returns 1 without touching
            // the key tables.
            if (value == null) return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            

            // Kept so that the total size can be returned as a difference at the end.
            var startOffset = offset;

            // The count 26 must equal the number of key/value pairs written below, or a reader
            // would take later bytes as part of this map. Because 26 is more than the 15 entries a
            // one-byte fixmap header can hold, the general header writer is used, and it produces
            // a three-byte map16 header.
            offset += MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 26);

            // Each field is written as its pre-encoded key followed by its value, in the same
            // order as the index table.
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);

            // Strings, collections and nested objects are written by the formatter the resolver
            // returns for their declared type. GetFormatterWithVerify throws if the resolver has
            // no formatter for that type, so a resolver missing one stops the write at that field.
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.id, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.name, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.description, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>(formatterResolver).Serialize(ref bytes, offset, value.Rewards, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);

            // Int64 values are written in the shortest MessagePack integer form that holds them,
            // so zero or small values take fewer than the full nine bytes.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.modificationMillis);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);

            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.createTime);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);

            // Int32 fields also use the shortest integer form: 5 takes one byte and 1000 takes
            // three.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.start);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.lastDelta);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.current);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.target);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.sortWeight);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.skipPrice);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.TutorialHighlights>>(formatterResolver).Serialize(ref bytes, offset, value.highlights, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);

            // The boolean is written directly as a single byte, true or false.
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.counted);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>(formatterResolver).Serialize(ref bytes, offset, value.labels, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.link, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.nameKey, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.descriptionKey, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[18]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.happeningId, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[19]);

            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.firstReadTime);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[20]);

            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.duration);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[21]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.tab, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[22]);

            // Unlike counted, adAvailable is a nullable boolean, so it goes through a resolver
            // formatter that can encode a null value as well as true and false.
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<Nullable<bool>>(formatterResolver).Serialize(ref bytes, offset, value.adAvailable, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[23]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.StyleType, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[24]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>(formatterResolver).Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[25]);

            // This is the last of the 26 pairs. A new field would be written after it, with its
            // key at index 26 in both tables.
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>(formatterResolver).Serialize(ref bytes, offset, value.completedQuests, formatterResolver);

            // The returned size includes the map header, every key and every value, and callers
            // advance their own offset by this amount.
            return offset - startOffset;

        }


        /// <summary>
        /// Reads one QuestInfo starting at offset and reports through readSize how many bytes it
        /// consumed, so that a caller reading a sequence can move on to the next element.
        /// </summary>
        public global::BattleMechs.Client.Message.QuestInfo Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)

        {

            // A nil marker gives a null result instead of an object.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))

            {

                // Nil occupies exactly one byte.
                readSize = 1;

                return null;

            }


            var startOffset = offset;

            // length is the number of pairs the incoming map declares, not the 26 this formatter
            // knows. A payload with fewer keys leaves the remaining fields unset, and one with
            // extra keys has them skipped.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);

            offset += readSize;

            

            // Fields missing from the payload keep whatever this constructor assigns.
            var ____result = new global::BattleMechs.Client.Message.QuestInfo();


            // Each pass consumes one key and one value. readSize is reused for both, so each read
            // must refresh it before it is added to offset.
            for (int i = 0; i < length; i++)

            {

                // The key comes back as a segment over the input bytes, so matching it against the
                // table needs no string allocation.
                var key = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);

                offset += readSize;

                int keyMapping;

                if (!this.____keyMapping.TryGetValueSafe(key, out keyMapping))

                {

                    // The value of an unknown key is skipped whole, including any nested maps or
                    // arrays, so offset lands on the next key.
                    offset += MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);

                    // continue is needed because readSize still holds the key's length at this
                    // point. Falling through to the shared add at the bottom would advance offset
                    // a second time and misalign every later read.
                    continue;

                }


                // Keys may arrive in any order. A key repeated in the payload is read twice, and
                // the later value overwrites the earlier one.
                switch (keyMapping)

                {

                    case 0:

                        ____result.id = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 1:

                        ____result.name = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 2:

                        ____result.description = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 3:

                        ____result.Rewards = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 4:

                        // The integer reads accept any MessagePack integer encoding, so a value a
                        // compact writer stored in one byte reads back the same as a full-width
                        // one.
                        ____result.modificationMillis = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);

                        break;

                    case 5:

                        ____result.createTime = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);

                        break;

                    case 6:

                        ____result.start = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 7:

                        ____result.lastDelta = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 8:

                        ____result.current = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 9:

                        ____result.target = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 10:

                        ____result.sortWeight = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 11:

                        ____result.skipPrice = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 12:

                        ____result.highlights = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.TutorialHighlights>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 13:

                        ____result.counted = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);

                        break;

                    case 14:

                        ____result.labels = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 15:

                        ____result.link = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 16:

                        ____result.nameKey = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 17:

                        ____result.descriptionKey = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 18:

                        ____result.happeningId = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 19:

                        ____result.firstReadTime = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);

                        break;

                    case 20:

                        ____result.duration = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);

                        break;

                    case 21:

                        ____result.tab = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 22:

                        // The nullable boolean is read back through the same kind of resolver
                        // formatter that wrote it, so a nil here gives a null adAvailable rather
                        // than false.
                        ____result.adAvailable = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<Nullable<bool>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 23:

                        ____result.StyleType = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 24:

                        ____result.analyticBundle = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 25:

                        ____result.completedQuests = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    default:

                        // Reached only if the table returns an index that has no case. The value
                        // is skipped like an unknown key so that offset stays aligned, but here
                        // readSize is set so the shared add below applies it.
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);

                        break;

                }

                // This is the shared advance for every matched case, where readSize holds the size
                // of the value just read.
                offset += readSize;

            }


            // The total consumed from the starting offset covers the map header, every key and
            // every value, including skipped ones.
            readSize = offset - startOffset;

            return ____result;

        }

    }

}
