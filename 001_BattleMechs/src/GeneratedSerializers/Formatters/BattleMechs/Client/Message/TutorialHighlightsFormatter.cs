/*
 * Converts TutorialHighlights objects to and from MessagePack maps with five named entries: two
 * strings, two 32-bit integers and a boolean. Serialize writes all five in the fixed order of the
 * key tables. Deserialize reads entries in any order, matches each key's bytes to an index, skips
 * unknown keys and leaves missing fields at their constructor defaults.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class TutorialHighlightsFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.TutorialHighlights>

    {

        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;

        readonly byte[][] ____stringByteKeys;


        public TutorialHighlightsFormatter()

        {

            // The indices 0–4 here, the positions in the byte table below and the switch cases in
            // Deserialize must all agree. Key matching is by exact bytes, so letter case matters.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()

            {

                { "elementId", 0 }

                , { "parameter", 1 }

                , { "sceneNumber", 2 }

                , { "sceneTo", 3 }

                , { "terminator", 4 }

            }

;

            this.____stringByteKeys = new byte[][]

            {

                MessagePack.MessagePackBinary.GetEncodedStringBytes("elementId")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("parameter")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("sceneNumber")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("sceneTo")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("terminator")

            }

;

        }


        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.TutorialHighlights value, MessagePack.IFormatterResolver formatterResolver)

        {

            // A null value becomes one nil byte, and the method returns 1.
            if (value == null) return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            

            var startOffset = offset;

            // A one-byte fixmap header holds the count 5, which is valid because it is at most 15.
            // The count must equal the five pairs written after it.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.elementId, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.parameter, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);

            // The integers use the shortest MessagePack form, so a sceneNumber of 3 takes a single
            // byte.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.sceneNumber);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.sceneTo);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);

            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.terminator);

            // The returned size covers the header, the five keys and their values.
            return offset - startOffset;

        }


        /// <summary>
        /// Sets readSize to the total bytes consumed so that a caller, such as a collection
        /// formatter reading several highlights, can find the next element.
        /// </summary>
        public global::BattleMechs.Client.Message.TutorialHighlights Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)

        {

            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))

            {

                readSize = 1;

                return null;

            }


            var startOffset = offset;

            // The loop bound comes from the payload, so extra or missing entries are tolerated.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);

            offset += readSize;

            

            var ____result = new global::BattleMechs.Client.Message.TutorialHighlights();


            for (int i = 0; i < length; i++)

            {

                var key = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);

                offset += readSize;

                int keyMapping;

                if (!this.____keyMapping.TryGetValueSafe(key, out keyMapping))

                {

                    // The value of an unknown key is skipped whole so that the next read starts at
                    // a key.
                    offset += MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);

                    // readSize still holds the key's length here, so continuing avoids the shared
                    // add below, which would advance offset twice.
                    continue;

                }


                // A key repeated in the payload is read again, and its later value wins.
                switch (keyMapping)

                {

                    case 0:

                        ____result.elementId = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 1:

                        ____result.parameter = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 2:

                        ____result.sceneNumber = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 3:

                        ____result.sceneTo = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 4:

                        ____result.terminator = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);

                        break;

                    default:

                        // This skips the value of any index that has no case and keeps the stream
                        // aligned.
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);

                        break;

                }

                // This is the shared advance for each matched key, using the size the branch just
                // read.
                offset += readSize;

            }


            // The total consumed is measured from the map header through the last value.
            readSize = offset - startOffset;

            return ____result;

        }

    }

}
