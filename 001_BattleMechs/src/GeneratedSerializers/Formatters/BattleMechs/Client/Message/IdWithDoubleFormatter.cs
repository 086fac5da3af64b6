/*
 * Converts IdWithDouble objects to and from MessagePack bytes using the library's low-level
 * MessagePackBinary reader and writer, as a map keyed by member-name strings. The constructor
 * builds two tables from the same four names in the same order: a byte-level lookup that turns a
 * key read from input into an index, and pre-encoded key bytes that Serialize copies out as they
 * are. Serialize writes the double itself and hands the string, AnalyticBundle and
 * Collection<string> members to formatters taken from the resolver passed in. Deserialize walks
 * the incoming map in any key order and creates the object only after every pair has been read.
 */
using MessagePack;
using MessagePack.Formatters;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class IdWithDoubleFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.IdWithDouble>
    {
        /// <summary>
        /// Index for each key; these numbers pick the switch cases in Deserialize and match
        /// positions in ____stringByteKeys, so renaming or reordering a key means changing all
        /// three together.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Each entry holds the MessagePack string header plus the UTF-8 text, so writing a key is
        /// a plain byte copy with no encoding per call.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public IdWithDoubleFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "value", 0 }
                , { "id", 1 }
                , { "analyticBundle", 2 }
                , { "completedQuests", 3 }
            };
            
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("value")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("id")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")
            };
        }

        /// <summary>
        /// Writes at offset and returns the number of bytes added; through the ref parameter the
        /// array can be replaced by a larger one when space runs out.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.IdWithDouble value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;

            // The count 4 must equal the key/value pairs written below, and a fixed map header
            // holds at most 15 entries.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // WriteDouble emits a type byte plus 8 bytes, so the header (1), the key "value" (1 +
            // 5 = 6) and this double (9) put the "id" key 16 bytes past startOffset.
            offset += MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.value);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.id, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.IdWithDouble Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil instead of a map means a null object, one byte long, hence readSize = 1.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            // A key missing from the input leaves this zero or null default, which then overwrites
            // anything the IdWithDouble constructor set.
            double ____result__value = 0D;
            string ____result__id = default(string);
            global::BattleMechs.Client.Message.AnalyticBundle ____result__analyticBundle = default(global::BattleMechs.Client.Message.AnalyticBundle);
            global::BattleMechs.Client.Message.Collection<string> ____result__completedQuests = default(global::BattleMechs.Client.Message.Collection<string>);
            
            // Each pass consumes one pair: the key's size is added in the body, and the value's
            // size, left in readSize by whichever branch ran, is added by the increment clause.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int _;
                // Unknown keys have their whole value skipped by ReadNextBlock, nested maps and
                // arrays included, so the loop stays aligned on the next key.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out _))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // Keys may come in any order; if one repeats, the later value wins because each
                // case simply assigns.
                switch (_)
                {
                    case 0 :
                        ____result__value = MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        continue;
                    case 1 :
                        ____result__id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 2 :
                        ____result__analyticBundle = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 3 :
                        ____result__completedQuests = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }
            
            // Total span consumed, from the map header to the last value, so the caller can
            // continue after this object.
            readSize = offset - startOffset;
            var ____result = new global::BattleMechs.Client.Message.IdWithDouble();
            ____result.value = ____result__value;
            ____result.id = ____result__id;
            ____result.analyticBundle = ____result__analyticBundle;
            ____result.completedQuests = ____result__completedQuests;
            return ____result;
        }
    }
}
