/*
 * Converts a ValueWithNameAndUnit to and from a five-entry MessagePack map keyed by field name.
 * Serialize writes a one-byte map header, then each pre-encoded key and its value, sending the
 * three strings and the nullable int and double through resolver formatters. Deserialize matches
 * keys in any order through the constructor's byte-keyed dictionary, skips unknown keys, and
 * builds the object from locals once the map ends, so a key missing from the data leaves its field
 * null.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class ValueWithNameAndUnitFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.ValueWithNameAndUnit>
    {
        /// <summary>
        /// Maps key bytes to an index from 0 to 4; these indexes serve as the switch labels in
        /// Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Keys encoded with their string headers, at the same positions as their indexes in the
        /// mapping, which Serialize copies with WriteRaw.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public ValueWithNameAndUnitFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary{{"Name", 0}, {"IntValue", 1}, {"DoubleValue", 2}, {"StrValue", 3}, {"UnitKey", 4}};
            this.____stringByteKeys = new byte[][]{MessagePack.MessagePackBinary.GetEncodedStringBytes("Name"), MessagePack.MessagePackBinary.GetEncodedStringBytes("IntValue"), MessagePack.MessagePackBinary.GetEncodedStringBytes("DoubleValue"), MessagePack.MessagePackBinary.GetEncodedStringBytes("StrValue"), MessagePack.MessagePackBinary.GetEncodedStringBytes("UnitKey")};
        }

        /// <summary>
        /// Returns the number of bytes written from offset; the ref parameter lets the write
        /// helpers grow the array.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.ValueWithNameAndUnit value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Five entries fit the one-byte fixmap form, which holds at most 15; the count must
            // equal the number of pairs written below.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // IntValue and DoubleValue are nullable, so they go through the resolver's int? and
            // double? formatters rather than the raw integer writers, which lets a null value
            // travel as nil.
            offset += formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref bytes, offset, value.IntValue, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<double?>().Serialize(ref bytes, offset, value.DoubleValue, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.StrValue, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.UnitKey, formatterResolver);
            // Returns the bytes written, which the caller adds to its own offset.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.ValueWithNameAndUnit Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // One nil byte, as Serialize writes for a null object.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            string ____name = null;
            // Both nullable locals start as null, so an entry missing from the map yields null
            // rather than 0.
            int? ____intValue = default(int?);
            double? ____doubleValue = default(double?);
            string ____strValue = null;
            string ____unitKey = null;
            
            // Each case must set readSize to the size of the value it read, because the loop
            // increment adds it to offset before the next key is read.
            for (int i = 0; i < length; offset += readSize, i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unknown keys, including ones that differ only in letter case such as "name",
                // have their values skipped through ReadNextBlock; continue still runs the
                // increment.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // A key repeated in the data overwrites the earlier value.
                switch (key)
                {
                    case 0:
                        ____name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        ____intValue = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        ____doubleValue = formatterResolver.GetFormatterWithVerify<double?>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        ____strValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        ____unitKey = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        // Skips the value in the same way as an unknown key.
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed from startOffset, skipped entries included.
            readSize = offset - startOffset;
            return new global::BattleMechs.Client.Message.ValueWithNameAndUnit
            {
                Name = ____name,
                IntValue = ____intValue,
                DoubleValue = ____doubleValue,
                StrValue = ____strValue,
                UnitKey = ____unitKey
            };
        }
    }
}
